/*
 * Builds a scrollable song list when multiple-songs mode is on, and keeps the music player's clip
 * matched to the chosen song. Start copies Magija's static LckOn flag into MultipleSongsMode. When
 * the mode is off, it hides the shop canvas and the pick button. When it is on, it creates one
 * button per clip through CreateButton, which reads the shared idforthebuttons index and moves
 * startingYposition down. Each frame, Update assigns the clip whose index is stored under the
 * "SongPlayingId" PlayerPrefs key.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/*
 * Handles the display of the songs 
 */
public class MusicControler : MonoBehaviour
{
    public AudioClip[] Songs;

    private float startingYposition = -90;
    private int songsNumber;

    public GameObject SongButton;
    
    public GameObject Content;
    RectTransform StartingPos;
    private int idforthebuttons = 0;
    public GameObject MusicPlayer;
    public GameObject SongShopCanvas;
    public static int SongCanvasTracker;
    public GameObject MainCamera;
    public GameObject PickASongButton;

    void Start()
    {
        MainCamera.GetComponent<Magija>().MultipleSongsMode = Magija.LckOn;
        
        
        if (MainCamera.GetComponent<Magija>().MultipleSongsMode == true)
        {

            SongShopCanvas.SetActive(true);
            // The tracker is static, so it survives scene reloads and the canvas opens only on the
            // first Start of the session.
            if (SongCanvasTracker == 1)
            {
                SongShopCanvas.SetActive(false);
            }
            SongCanvasTracker = 1;



            StartingPos = SongButton.GetComponent<RectTransform>();
            // Slot 0 is replaced by the player's current clip, so Songs needs at least one
            // element.
            Songs[0] = MusicPlayer.GetComponent<AudioSource>().clip;
            songsNumber = Songs.Length;

            for (int i = 0; i < songsNumber; i++)
            {
                idforthebuttons = i;
                CreateButton();
            }
        }
        else
        {
            SongShopCanvas.SetActive(false);

            PickASongButton.SetActive(false);
        }
       

    }

           /// <summary>
           /// Splits "Song - Artist" at the first " - ". A name without that separator, or one
           /// starting with it, becomes the song text with an empty artist. Buttons are placed at y
           /// -90, -170, -250 and so on, and Content grows 80 per button so the list stays
           /// scrollable.
           /// </summary>
           void CreateButton()
    {
        var name = Songs[idforthebuttons].name;
        var SongName = name.IndexOf(" - ") > 0 ? name.Substring(0, name.IndexOf(" - ")).Trim() : name;
        var ArtistName = name.IndexOf(" - ") > 0 ? name.Substring(name.IndexOf(" - ") + " - ".Length).Trim() : string.Empty;

        GameObject someObject = Instantiate(SongButton);


        someObject.transform.parent = Content.transform;

        someObject.GetComponent<RectTransform>().anchoredPosition = StartingPos.anchoredPosition;

        someObject.GetComponent<RectTransform>().localScale = StartingPos.localScale;
        someObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(someObject.GetComponent<RectTransform>().anchoredPosition.x, startingYposition);

        someObject.GetComponent<ButtonScript>().id = idforthebuttons;
        someObject.GetComponent<ButtonScript>().SongText.text = SongName;
        someObject.GetComponent<ButtonScript>().ArtistText.text = ArtistName;
        startingYposition -= 80;
        Content.GetComponent<RectTransform>().sizeDelta = new Vector2(Content.GetComponent<RectTransform>().sizeDelta.x, Content.GetComponent<RectTransform>().sizeDelta.y + 80);


    }

    // Update is called once per frame
    void Update()
    {

        // PlayerPrefs.GetInt returns 0 when the key is missing, so the first clip plays by
        // default.
        if (MainCamera.GetComponent<Magija>().MultipleSongsMode == true)
            MusicPlayer.GetComponent<AudioSource>().clip = Songs[PlayerPrefs.GetInt("SongPlayingId")];
        
    }
}
