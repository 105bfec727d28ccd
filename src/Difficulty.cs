/*
 * Shows, fades and hides a row of four buttons that store the chosen search depth and start the
 * game scene. Update moves a shared alpha toward 1 or 0 each frame, depending on fadeIn. FadeIn
 * and FadeOut only flip that flag and the buttons' fade components, so the visible change happens
 * over later frames. Back also sets a flag, so the main menu comes back only once the fade-out has
 * reached zero.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Difficulty : MonoBehaviour
{
    public GameObject[] Button = new GameObject[4];
    bool fadeIn = false;

    float alphaButton = 0;
    GameObject mainMenu;

    bool back = false;

    // Start is called before the first frame update
    void Start()
    {
        // Start fills the four slots by name in this order, and Button[0] then serves as the
        // marker for whether the whole row is shown.
        Button[0] = GameObject.Find("Facile");
        Button[1] = GameObject.Find("Moyen");
        Button[2] = GameObject.Find("Difficile");
        Button[3] = GameObject.Find("Back");

        mainMenu = GameObject.Find("MainMenuButton");
    }

    // Update is called once per frame
    void Update()
    {
        if (fadeIn)
        {
            if (alphaButton < 1)
            {
                alphaButton += Time.deltaTime;

                for (int i = 0; i < Button.Length; i++)
                {
                    Button[i].GetComponent<Image>().color = new Color(0.4622642f, 0.3011721f, 0f, alphaButton);
                    Button[i].GetComponentInChildren<TextMeshProUGUI>().color = new Color(1, 1, 1, alphaButton);
                }
            }
            else
            {
                foreach (GameObject button in Button)
                {
                    // Once the row is fully visible, clearing StopFade lets each fade component
                    // write its image alpha from its own curve.
                    if (button.GetComponent<fade>().StopFade)
                    {
                        button.GetComponent<fade>().StopFade = false;
                    }
                }
            }
        }
        else
        {
            // With fadeIn false and alpha already 0, which is also the starting state, control
            // falls through to the hiding step below, so the row is hidden on the first frame this
            // runs.
            if (alphaButton > 0)
            {
                alphaButton -= Time.deltaTime;

                for (int i = 0; i < Button.Length; i++)
                {
                    Button[i].GetComponent<Image>().color = new Color(0.4622642f, 0.3011721f, 0f, alphaButton);
                    Button[i].GetComponentInChildren<TextMeshProUGUI>().color = new Color(1, 1, 1, alphaButton);
                }
                // Returning here keeps the buttons active and delays the main-menu hand-off until
                // alpha reaches zero.
                return;
            }
            else if (back)
            {
                mainMenu.GetComponent<MainMenu>().Activate();
                mainMenu.GetComponent<MainMenu>().FadeIn();
                back = false;
            }

            if (Button[0].activeSelf)
            {
                for (int i = 0; i < Button.Length; i++)
                {
                    Button[i].SetActive(false);
                }
            }
        }
    }

    public void FadeIn()
    {
        fadeIn = true;

        if (!Button[0].activeSelf)
        {
            for (int i = 0; i < Button.Length; i++)
                Button[i].SetActive(true);
        }
    }

    public void FadeOut()
    {
        fadeIn = false;
        for(int i = 0; i < Button.Length; i++)
            Button[i].GetComponent<fade>().StopFade = true;
    }

    public void Activate()
    {
        for (int i = 0; i < Button.Length; i++)
            Button[i].SetActive(true);
    }

    public void Back()
    {
        FadeOut();
        mainMenu.SetActive(true);
        back = true;
    }

    public void switchDifficulty(int Difficulty)
    {
        // Minmax reads Difficulty as its search depth only when Mode is 0.
        PlayerPrefs.SetInt("Mode", 0);
        PlayerPrefs.SetInt("Difficulty", Difficulty);
        SceneManager.LoadScene("Game");
    }
}
