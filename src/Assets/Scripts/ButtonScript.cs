/*
 * Controls one song button in the shop. A song counts as unlocked when PlayerPrefs key "song"+id
 * holds 1, and id 0 is always unlocked in Start. A locked song unlocks once enough finished video
 * ads are counted against Magija.LckInt. Picking an unlocked song stores its id under
 * "SongPlayingId" and hides the object named SongShopCanvas.
 */
using UnityEngine;

using UnityEngine.UI;


public class ButtonScript : MonoBehaviour
{
    public int id;
    public Text SongText;
    public Text ArtistText;
    public GameObject LockUnlockImage;
    public Color LockedColor;
    public Image logoimage;
    private bool unlocked = false;
    private GameObject SongShopCanvas;

    private int counter = 0;
    private int limit = 1;
    public Text counterText;




    public void PickAsong()
    {

    
    if (unlocked == false)
        {


            if (AdsManager.Instance.IsVideoAdReady() == true)
            {
                // This callback runs only when the ad finishes. counter is an unsaved field, so
                // progress toward LckInt starts again from 0 with every new instance of this
                // component.
                AdsManager.Instance.ShowVideoAd(() =>
                {
                    counter++;

                    if (counter >= Magija.LckInt)
                    {
                        PlayerPrefs.SetInt("song" + id, 1);
                        this.unlocked = true;
                        PlayerPrefs.SetInt("SongPlayingId", this.id);
                        Unlock();
                    }
                });
            }
           
        } else
        {
            PlayerPrefs.SetInt("SongPlayingId", this.id);
            // Find returns only an active object, so a later pick must come while the shop canvas
            // is shown again.
            SongShopCanvas = GameObject.Find("SongShopCanvas");
            SongShopCanvas.SetActive(false);

        }
    }

    void Unlock()
    {
        logoimage.color = LockedColor;
        LockUnlockImage.SetActive(false);
        
    }


    void Start()
    {
        
        
        // Song 0 is written as unlocked before the PlayerPrefs check, so that check then also
        // succeeds for it.
        if (id == 0)
        {
            PlayerPrefs.SetInt("song" + id, 1);
            this.unlocked = true;
            Unlock();
         }


       if (PlayerPrefs.GetInt("song" + id) == 1)
        {
            this.unlocked = true;
            Unlock();
        }
        else this.unlocked = false;
    }


    void Update()
    {
        // limit starts at 1 and nothing in this class changes it, so this branch is not taken and
        // the text is set to a blank space.
        if (limit > 1  && counter != limit && unlocked == false)
        {
            counterText.text = string.Empty + (limit - counter);
        }
        else
        {
            counterText.text = " ";
        }
    }
}
