/*
 * Handles one tile on the UI track. A tap scores once, and a tile with lavaid above 0 also starts
 * play. Each frame it checks whether an unused tile has fallen more than 5 units below the camera;
 * if so it sets game over and plays "Pressed". Once 15 units below, it destroys ButtonSprite's
 * object. Long tiles are held between StartLongTile and EndLongTile, and on release the height of
 * the bar decides 1, 2 or 3 points.
 */
using UnityEngine;
using UnityEngine.UI;

/*
 * Disables the clicked laba, check gameover, Add Score
 */
public class Magijosburtai : MonoBehaviour
{
    private bool missed = false;
    private bool tapped = false;
    // if this is for the along one
    public bool isThisAlongTile = false;
    public GameObject taskaskurmire;
    public int lavaid;
    private bool arlavanaudojama = false;
    private bool canMoveLongTile = false;
    public GameObject LongTileAnimation;
    private float LongTileAnimationSpeed = 1;
    private bool canCalculateScore = false;
    public GameObject ButtonSprite;
    public Color ColorForLongTile;
    private const float LongTileColorSpeed = 0.05f;

    /// <summary>
    /// Set to 1 by EndLongTile, so the hold branch never runs again for this tile.
    /// </summary>
    private int onetimeforlongtile = 0;
    // Update is called once per frame
    void Update()
    {
        if (canMoveLongTile && onetimeforlongtile == 0)
        {

            ButtonSprite.GetComponent<Image>().color = Color.Lerp(ButtonSprite.GetComponent<Image>().color, ColorForLongTile, LongTileColorSpeed);
            canCalculateScore = true;
            // While held, the tile is stretched to a height of 379.73 and pinned at Y 0 every
            // frame.
            GetComponent<RectTransform>().sizeDelta = new Vector2(this.GetComponent<RectTransform>().sizeDelta.x, 379.73f);
            GetComponent<RectTransform>().anchoredPosition = new Vector2(GetComponent<RectTransform>().anchoredPosition.x, 0);
            LongTileAnimation.SetActive(true);
            arlavanaudojama = true;
            // The bar speed follows the current scroll speed and is looked up every frame.
            LongTileAnimationSpeed = GameObject.Find("Main Camera").GetComponent<Magija>().lavaosgreitis;
            // Above -40.7 the bar eases toward Y 19.221 by 40% of the gap per frame. At or below
            // -40.7 it moves up at the scroll speed.
            if (LongTileAnimation.GetComponent<RectTransform>().anchoredPosition.y > -40.7f)
            {
                LongTileAnimation.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(LongTileAnimation.GetComponent<RectTransform>().anchoredPosition, new Vector2(LongTileAnimation.GetComponent<RectTransform>().anchoredPosition.x, 19.221f), 0.4f);

            }
            else
            {
                LongTileAnimation.GetComponent<RectTransform>().transform.Translate((Vector3.up) * Time.deltaTime * LongTileAnimationSpeed);
            }
        }

        if (canMoveLongTile == false && canCalculateScore == true)
        {
            canCalculateScore = false;

            // Scores by bar height at release: below -260 adds 1, from -260 to -40.7 adds 2, and
            // above -40.7 adds 3. A bar at -100 adds 2.
            if (LongTileAnimation.GetComponent<RectTransform>().anchoredPosition.y < -260)
            {
                Magija.lavosvnt++;
            }
            else if (LongTileAnimation.GetComponent<RectTransform>().anchoredPosition.y >= -260 && LongTileAnimation.GetComponent<RectTransform>().anchoredPosition.y <= -40.7f)
            {
                Magija.lavosvnt += 2;
            }
            else if (LongTileAnimation.GetComponent<RectTransform>().anchoredPosition.y > -40.7F)
            {
                Magija.lavosvnt += 3;
            }

            // The score animation fires only if a TextInGame object exists.
            if (GameObject.Find("TextInGame"))
                GameObject.Find("TextInGame").GetComponent<Animator>().SetTrigger("AnimateTheScore");

        }
        // Once play starts every tile accepts raycasts. Before that, the tile with lavaid 0 has
        // raycasts turned off.
        if (Magija.arjaulava == true)
        {
            this.GetComponent<Image>().raycastTarget = true;
        }
        else
        {
            if (lavaid == 0)
                this.GetComponent<Image>().raycastTarget = false;
        }
        // A tap or a hold marks the tile used, so only an untouched tile can end the game. missed
        // makes this fire once.
        if (arlavanaudojama == false)
        {
            if (taskaskurmire.transform.position.y < Camera.main.transform.position.y - 5 && missed == false)
            {
                Magija.arjaulavabaiges = true;
                if (isThisAlongTile == true)
                {
                    ButtonSprite.GetComponent<Animator>().enabled = true;
                    ButtonSprite.GetComponent<Animator>().SetTrigger("Pressed");

                }
                else
                    GetComponent<Animator>().SetTrigger("Pressed");
                missed = true;
            }

        }

        // The threshold is 15 units, well past the 5-unit miss check.
        if (taskaskurmire.transform.position.y < Camera.main.transform.position.y - 15)
        {
            Destroy(ButtonSprite.gameObject);
        }
    }

    public void StartLongTile()
    {
        canMoveLongTile = true;
    }

    public void EndLongTile()
    {
        canMoveLongTile = false;
        onetimeforlongtile = 1;

    }

    public void disablebutton()
    {
        // tapped lets the score go up only once, while the button is disabled and the tile marked
        // used on every call.
        if (tapped == false)
        {
            if (lavaid > 0)
            {
                Magija.arjaulava = true;
            }

            Magija.lavosvnt++;
            // Requires an object named TextInGame. Find returns null otherwise.
            GameObject.Find("TextInGame").GetComponent<Animator>().SetTrigger("AnimateTheScore");
            tapped = true;
        }
        GetComponent<Button>().interactable = false;
        arlavanaudojama = true;
    }

    void Start()
    {

    }
}
