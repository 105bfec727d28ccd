/*
 * Runs the mode menu of four buttons: it fades them in, fades them out and, once a fade-out
 * reaches zero, acts on the choice made before it. Back and the choice methods call FadeOut, set
 * one flag and clear the other mode flags. Update waits until alpha is zero, then does one of
 * three things: returns to the main menu, opens the difficulty menu, or saves the mode in
 * PlayerPrefs and loads the game scene.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Mode : MonoBehaviour
{
    public GameObject[] Button = new GameObject[4];
    bool fadeIn = false;

    float alphaButton = 0;
    GameObject mainMenu;
    GameObject Difficulty;

    EventSystem eventsystem;

    bool back = false;
    /// <summary>
    /// The methods below keep at most one of these three set, and back takes precedence over them
    /// in Update.
    /// </summary>
    bool Solo = false;
    bool Duo = false;
    bool IA = false;

    // Start is called before the first frame update
    void Start()
    {
        Button[0] = GameObject.Find("Solo");
        Button[1] = GameObject.Find("Duo");
        Button[2] = GameObject.Find("Ia");
        Button[3] = GameObject.Find("Retour");

        mainMenu = GameObject.Find("MainMenuButton");

        Difficulty = GameObject.Find("Difficulty");

        eventsystem = GameObject.Find("EventSystem").GetComponent<EventSystem>();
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
                    if (button.GetComponent<fade>().StopFade)
                    {
                        button.GetComponent<fade>().StopFade = false;
                    }
                }
            }
        }
        else
        {
            // The starting state, alpha 0 with no choice, falls through to the hiding step at the
            // end, so the buttons are hidden on the first frame this runs.
            if (alphaButton > 0)
            {
                alphaButton -= Time.deltaTime;

                for (int i = 0; i < Button.Length; i++)
                {
                    Button[i].GetComponent<Image>().color = new Color(0.4622642f, 0.3011721f, 0f, alphaButton);
                    Button[i].GetComponentInChildren<TextMeshProUGUI>().color = new Color(1, 1, 1, alphaButton);
                }
                return;
            }
            else if (back)
            {
                mainMenu.GetComponent<MainMenu>().Activate();
                mainMenu.GetComponent<MainMenu>().FadeIn();
                back = false;
            }
            else if (Solo)
            {
                // Button[0] is deactivated inside, so the switch to the difficulty menu happens
                // once per fade-out, and the trailing hide then finds the row already hidden.
                if (Button[0].activeSelf)
                {
                    for (int i = 0; i < Button.Length; i++)
                    {
                        Button[i].SetActive(false);
                    }

                    Difficulty.SetActive(true);

                    Difficulty.GetComponent<Difficulty>().Activate();

                    Difficulty.GetComponent<Difficulty>().FadeIn();

                    // Difficulty's first button becomes the selected object, so navigation
                    // continues in the new menu.
                    eventsystem.SetSelectedGameObject(Difficulty.GetComponent<Difficulty>().Button[0]);
                }
            }
            else if (Duo)
            {
                // Minmax reads 1 as two players and 2 as computer play. Solo's Mode 0 is saved
                // later by the difficulty menu, together with the depth.
                PlayerPrefs.SetInt("Mode", 1);
                SceneManager.LoadScene("Game");
            }
            else if (IA)
            {
                    PlayerPrefs.SetInt("Mode", 2);
                    SceneManager.LoadScene("Game");
            }

            // Runs after every branch that does not return, and hides the row if it is still
            // shown.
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
        for (int i = 0; i < Button.Length; i++)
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
        // The main menu object is active now, but its buttons return only when this fade-out ends
        // and Update calls Activate and FadeIn.
        mainMenu.SetActive(true);
        back = true;

        // Clearing the choices stops an earlier selection from firing when this fade-out ends.
        Solo = false;
        Duo = false;
        IA = false;
    }

    public void DuoMode()
    {
        FadeOut();

        Solo = false;
        IA = false;
        Duo = true;
    }

    public void SoloMode()
    {
        FadeOut();

        IA = false;
        Duo = false;
        Solo = true;
    }

    public void IaMode()
    {
        FadeOut();

        Solo = false;
        Duo = false;
        IA = true;
    }

}
