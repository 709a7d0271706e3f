///<summary>Represent the rarity to get certain prize when spinning the wheel</summary>
[System.Serializable]
public enum PrizeRarity
{
    ///<summary>Possible potions</summary>
    Common = 1,
    ///<summary>Possible potions with the help of <see cref=""/>TicketBook</summary>
    Moderate = Common * 2,
    ///<summary>Possible potions with the help of <see cref=""/>Portkey</summary>
    Rare = Common * 3
}
