using UnityEngine;
using UnityEngine.UI;

///<summary>Represents the class of prizes contained in prize wheel</summary>
public interface IPrize
{
    PrizeRarity PrizeRarity
    {
        get;
    }

    IPrize GivePlayerPrize();

    void DoMessageActions();

    void AddToUi(GameObject obj);

    bool HasAlreadyGotPrize();

    /// <return>Animation's duration</return>
    float StartWheelIconAnimation();

    IPrize Copy();
}
