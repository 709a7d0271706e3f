/*
 * Runs the tile game from the object it sits on, which the tile script finds as "Main Camera". It
 * spawns tiles into the UI ahead of the camera and moves its own transform up (down in
 * ReverseMode) once play starts. On game over it shows the death UI and keeps the best score.
 * State is shared with the tile script through static fields: arjaulava marks that play has
 * started, arjaulavabaiges marks game over and lavosvnt holds the score. Start applies settings
 * cached in PlayerPrefs, then asks RemoteSettings for fresh values, which HandleRemoteUpdate saves
 * back and reloads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class Magija : MonoBehaviour
{
    /// <summary>
    /// Counts restarts since the last ad. It is static so it survives SceneManager.LoadScene, and
    /// it starts at 1.
    /// </summary>
    public static float adsvar = 1;
    public float startmusicat;
    public bool ReverseMode = false;
    public bool MultipleSongsMode = false;
    public bool LongTilesMode = true;
    public GameObject lava;
    public GameObject lavalong;
    private bool CanShowLentele = false;
    /// <summary>
    /// Column index 0..3 into kurlavaperx.
    /// </summary>
    private int lane = 1;
    /// <summary>
    /// Y position of the next tile, which grows with every spawned tile.
    /// </summary>
    private float lavapoz = -192.96f;
    private bool extro = true;

    /// <summary>
    /// Scroll speed in units per second. LoadSettings and HandleRemoteUpdate overwrite it, and
    /// bangosgr raises it toward lavaosgreitisMax.
    /// </summary>
    public float lavaosgreitis = 7.2f;
    float lavaosgreitisInc = 0.4f;
    float lavaosgreitisMax = 15f;
    public float[] kurlavaperx;
    public GameObject UI;
    public static bool arjaulava=false;
    public static bool arjaulavabaiges=false;
    public Text kieklavos;
    /// <summary>
    /// Score shared with the tile script. Start sets it to 0 for each run.
    /// </summary>
    public static int lavosvnt=0;
    private int kurlastlavapos;
    public GameObject textaskurprdz;
    
   
    
    public Text deathtext;
    public Text deathcbesttext;
    private bool deathSoundPlayed = false;
    private bool musicStarted = false;
    public GameObject UIdead;
    public GameObject zaidimometui;
    public AudioClip deadsound;
    public GameObject MusicPlayer;
    /// <summary>
    /// Camera Y at which the next tile is spawned.
    /// </summary>
    private float lavayasis = 0;
    public GameObject MessageBoard;
    public GameObject IsejimoMyg;
    


    private float randomForTile = 0;



    public void MessageCanvasExit()
    {
        MessageBoard.SetActive(false);
    }

    void CreateTheTiles()
    {
        kurlastlavapos = lane;
        // Rerolls until the lane differs from the previous one, so two tiles in a row never share
        // a column. The int overload of Range(0, 4) gives 0..3, so kurlavaperx needs at least four
        // entries.
        while (lane == kurlastlavapos)
        {
            lane = UnityEngine.Random.Range(0, 4);
        }
        // The int overload gives 0..99. With the remote default LngInt 9, rolls 0..8 pick a long
        // tile, so about 9 in 100 tiles are long.
        randomForTile = UnityEngine.Random.Range(0, 100);


        if (LongTilesMode == false)
        {
            // 99 is the highest roll, so with long tiles off every tile is short unless LngInt is
            // above 99.
            randomForTile = 99;
        }

        if (randomForTile >= LngInt)
        {
            // A short tile advances the position by 137.26. A long tile advances by 132.984 +
            // 126.984 before it is placed and by 120.984 after, 380.952 in total.
            lavapoz += 137.26f;
            GameObject temp = Instantiate(lava);
            temp.GetComponent<RectTransform>().anchoredPosition = new Vector3(kurlavaperx[lane], lavapoz, this.transform.position.z);
            // Passing false keeps the anchoredPosition just set, relative to the UI parent.
            temp.transform.SetParent(UI.transform, false);
        }
        else
        {
            lavapoz += 132.984f;
            lavapoz += 126.984f;
            GameObject temp = Instantiate(lavalong);
            temp.GetComponent<RectTransform>().anchoredPosition = new Vector3(kurlavaperx[lane], lavapoz, this.transform.position.z);
            temp.transform.SetParent(UI.transform, false);
            lavapoz += 120.984f;
        }


    }
    /// <summary>
    /// Private setters mean only LoadSettings and HandleRemoteUpdate in this class write these
    /// values.
    /// </summary>
    public static int AdInt { get; private set; }
    public static bool AdOn { get; private set; }
    public static bool UpdOn { get; private set; }
    public static bool UpdOpt { get; private set; }
    public static bool LckOn { get; private set; }
    public static int LckInt { get; private set; }
    public static int LngInt { get; private set; }
    public static string UpdSource { get; private set; }
    public static float SpeedIni { get; private set; }
    public static float SpeedInc { get; private set; }
    public static float SpeedMax { get; private set; }


    /// <summary>
    /// Called through Invoke one second after game over is seen in Update.
    /// </summary>
    public void Activatecanvas()
    {
        UIdead.SetActive(true);

    }



    public void MessageButtonAction()
    {
        Application.OpenURL(UpdSource);
        IsejimoMyg.SetActive(true);
    }

    /// <summary>
    /// Called every 3 s once music starts. It adds the increment until the speed exceeds the cap,
    /// then clamps it. With 7.2, 0.4 and 15, the speed reaches 14.8 after 19 calls, 15.2 after the
    /// 20th, and is set to 15 on the next call.
    /// </summary>
    void bangosgr()
    {
        if (lavaosgreitis > lavaosgreitisMax)
        {
            lavaosgreitis = lavaosgreitisMax;
        }
        else
        {
            lavaosgreitis += lavaosgreitisInc;
        }
    }

    void Start()
    {


        // Cached values from the last fetch apply at once, before ForceUpdate brings new ones.
        this.LoadSettings();
        // Subscribing before ForceUpdate ensures the handler is attached before the fetch
        // completes.
        RemoteSettings.Updated += this.HandleRemoteUpdate;
        RemoteSettings.ForceUpdate();



        // Music starts silent, and Update fades it in once play starts.
        MusicPlayer.GetComponent<AudioSource>().volume = 0;
    if (ReverseMode == true)
        {
            this.transform.rotation = Quaternion.Euler(0, 0, 180);
        }

        if (UpdOn)
        {
            MessageBoard.SetActive(true);
            // When updates are not optional, IsejimoMyg stays hidden until MessageButtonAction
            // shows it.
            if (!UpdOpt)
            {
                IsejimoMyg.SetActive(false);
            }
        }
        else
        {
            MessageBoard.SetActive(false);
        }



        AdsManager.Instance.Initialize(AdsProvider.UnityAds);


        // These statics outlive scene reloads, so each run resets them here.
        arjaulava = false;
        UIdead.SetActive(false);
        lavosvnt = 0;
        arjaulavabaiges = false;



        // Pre-spawns five tiles (i from 1 to 5).
        for (int i = 1; i < 6; i++)
        {
            CreateTheTiles();
        }
    }

    public void StartOver()
    {



        // LoadScene finishes on the next frame, so the ad logic below still runs in this call.
        SceneManager.LoadScene(0);

        adsvar++;
        // With AdInt 2, the first restart raises adsvar from 1 to 2 and shows an ad if one is
        // ready, then resets it to 0. After that an ad comes every second restart. If no ad is
        // ready, adsvar keeps growing until a restart finds one ready.
        if (adsvar >= AdInt && AdOn)
        {
            if (AdsManager.Instance.IsVideoAdReady()==true)
            {
                AdsManager.Instance.ShowVideoAd();
                adsvar = 0;
            }
            
        }
    }

    void Update()
    {
        kieklavos.text = string.Empty + lavosvnt;


        // This branch runs every frame while game over is set. deathSoundPlayed limits the sound
        // to one play, and a missing "best" key reads as 0.
        if (arjaulavabaiges)
        {
            UI.GetComponent<CanvasGroup>().blocksRaycasts = false;
            Invoke("Activatecanvas", 1f);
            zaidimometui.SetActive(false);
            if (deathSoundPlayed == false)
            {
                deathSoundPlayed = true;
                MusicPlayer.GetComponent<AudioSource>().Stop();
                GetComponent<AudioSource>().PlayOneShot(deadsound);
            }

            deathtext.text = string.Empty + lavosvnt;
            if (lavosvnt > PlayerPrefs.GetInt("best"))
            {
                PlayerPrefs.SetInt("best", lavosvnt);
            }
            deathcbesttext.text = string.Empty + PlayerPrefs.GetInt("best");

        }


            // Spawns one tile each time the camera passes another 2.45 units of Y.
            if (Camera.main.transform.position.y > lavayasis)
        {
            lavayasis += 2.45f;
            CreateTheTiles();
        }


        if (arjaulava == true)
        {
            // Each frame moves the volume 4% of the remaining way to 1, so the fade speed depends
            // on frame rate.
            MusicPlayer.GetComponent<AudioSource>().volume = Mathf.Lerp(MusicPlayer.GetComponent<AudioSource>().volume, 1f, 0.04f);
            // One-time setup when play starts: the speed ramp every 3 s, and music from
            // startmusicat seconds.
            if (musicStarted == false)
            {
                musicStarted = true;
                InvokeRepeating("bangosgr", 0, 3);
                MusicPlayer.GetComponent<AudioSource>().time = startmusicat;
                MusicPlayer.GetComponent<AudioSource>().Play();
            }
        }

        // Movement stops at game over. Time.deltaTime makes the speed units per second.
        if (arjaulava == true && arjaulavabaiges == false)
        {

            if (ReverseMode == true)
            {
                transform.Translate(Vector3.up * -lavaosgreitis * Time.deltaTime);
            }
            else
            {
                transform.Translate(Vector3.up * lavaosgreitis * Time.deltaTime);
            }
            textaskurprdz.SetActive(false);
        }
    }


    public void OpenSongs()
    {
        MusicControler.SongCanvasTracker = 0;
    }

    /// <summary>
    /// Reads what HandleRemoteUpdate last saved. Missing int keys keep the current property value,
    /// which is 0 on first launch, and missing bools read as false. An empty UpdSource becomes the
    /// store URL, and the speeds keep their field values.
    /// </summary>
    void LoadSettings()
    {
        AdOn = PlayerPrefs.GetInt("AdOn") == 1;
        AdInt = PlayerPrefs.GetInt("AdInt", AdInt);
        UpdOn = PlayerPrefs.GetInt("UpdOn") == 1;
        UpdOpt = PlayerPrefs.GetInt("UpdOpt") == 1;
        UpdSource = string.IsNullOrEmpty(PlayerPrefs.GetString("UpdSource")) ? "https://play.google.com" : PlayerPrefs.GetString("UpdSource");
        LckOn = PlayerPrefs.GetInt("LckOn") == 1;
        LckInt = PlayerPrefs.GetInt("LckInt", LckInt);
        LngInt = PlayerPrefs.GetInt("LngInt", LngInt);
        lavaosgreitis = PlayerPrefs.GetFloat("SpeedIni", lavaosgreitis);
        lavaosgreitisInc = PlayerPrefs.GetFloat("SpeedInc", lavaosgreitisInc);
        lavaosgreitisMax = PlayerPrefs.GetFloat("SpeedMax", lavaosgreitisMax);
    }

    /// <summary>
    /// Applies the global remote keys with fixed defaults, then the per-product keys
    /// "X.&lt;name&gt;.&lt;key&gt;", which fall back to the global value. It saves the result to
    /// PlayerPrefs and reloads it.
    /// </summary>
    void HandleRemoteUpdate()
    {
        AdOn = RemoteSettings.GetBool("AdOn", true);
        AdInt = RemoteSettings.GetInt("AdInt", 2);
        UpdOn = RemoteSettings.GetBool("UpdOn", false);
        UpdOpt = RemoteSettings.GetBool("UpdOpt", false);
        UpdSource = RemoteSettings.GetString("UpdSource", "https://play.google.com");
        LckOn = RemoteSettings.GetBool("LckOn", true);
        LckInt = RemoteSettings.GetInt("LckInt", 1);
        LngInt = RemoteSettings.GetInt("LngInt", 9);
        // Setting SpeedIni here and reloading it means a fetch that arrives during a run resets
        // the current speed to the starting value.
        lavaosgreitis = RemoteSettings.GetFloat("SpeedIni", 7.2f);
        lavaosgreitisInc = RemoteSettings.GetFloat("SpeedInc", 0.4f);
        lavaosgreitisMax = RemoteSettings.GetFloat("SpeedMax", 15f);

        // Takes the product name up to the first " - " and strips spaces and ! ? & . from it. For
        // example, "My Game! - Lite" gives "MyGame".
        var separator = Application.productName.IndexOf(" - ", System.StringComparison.Ordinal);
        var name = (separator >= 0 ? Application.productName.Substring(0, separator) : Application.productName)
            .Replace(" ", string.Empty)
            .Replace("!", string.Empty)
            .Replace("?", string.Empty)
            .Replace("&", string.Empty)
            .Replace(".", string.Empty);
        AdOn = RemoteSettings.GetBool($"X.{name}.AdOn", AdOn);
        AdInt = RemoteSettings.GetInt($"X.{name}.AdInt", AdInt);
        UpdOn = RemoteSettings.GetBool($"X.{name}.UpdOn", UpdOn);
        UpdOpt = RemoteSettings.GetBool($"X.{name}.UpdOpt", UpdOpt);
        UpdSource = RemoteSettings.GetString($"X.{name}.UpdSource", UpdSource);
        LckOn = RemoteSettings.GetBool($"X.{name}.LckOn", LckOn);
        LckInt = RemoteSettings.GetInt($"X.{name}.LckInt", LckInt);
        LngInt = RemoteSettings.GetInt($"X.{name}.LngInt", LngInt);
        lavaosgreitis = RemoteSettings.GetFloat($"X.{name}.SpeedIni", lavaosgreitis);
        lavaosgreitisInc = RemoteSettings.GetFloat($"X.{name}.SpeedInc", lavaosgreitisInc);
        lavaosgreitisMax = RemoteSettings.GetFloat($"X.{name}.SpeedMax", lavaosgreitisMax);

        // Bools are stored as 1 or 0 to match the == 1 checks in LoadSettings.
        PlayerPrefs.SetInt("AdOn", AdOn == false ? 0 : 1);
        PlayerPrefs.SetInt("AdInt", AdInt);
        PlayerPrefs.SetInt("UpdOn", UpdOn == false ? 0 : 1);
        PlayerPrefs.SetInt("UpdOpt", UpdOpt == false ? 0 : 1);
        PlayerPrefs.SetString("UpdSource", UpdSource);
        PlayerPrefs.SetInt("LckOn", LckOn == false ? 0 : 1);
        PlayerPrefs.SetInt("LckInt", LckInt);
        PlayerPrefs.SetInt("LngInt", LngInt);
        PlayerPrefs.SetFloat("SpeedIni", lavaosgreitis);
        PlayerPrefs.SetFloat("SpeedInc", lavaosgreitisInc);
        PlayerPrefs.SetFloat("SpeedMax", lavaosgreitisMax);

        Debug.Log("AdOn: " + AdOn + " | AdInt: " + AdInt + " | SpeedIni: " + lavaosgreitis + " | SpeedInc: " + lavaosgreitisInc + " | SpeedMax: " + lavaosgreitisMax + " | UpdOn: " + UpdOn +
            " | UpdOpt: " + UpdOpt + " | LckOn: " + LckOn + " | LckInt: " + LckInt + " | LngInt: " + LngInt);

        this.LoadSettings();
    }
}
