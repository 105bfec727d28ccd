/*
 * Drives the Continue and Quit buttons, fading them in and out. When a fade-out reaches zero, it
 * hands control to the Mode menu. Update steps a shared alpha toward 1 or 0 each frame, according
 * to fadeIn. FadeOut stops the buttons' fade animations, and Activate selects Continue and
 * restarts them.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;


public class MainMenu : MonoBehaviour
{

    GameObject Continue;
    GameObject Quit;
    GameObject Mode;

    EventSystem eventsystem;

    bool fadeIn = false;

    float alphaButton = 0;


    // Start is called before the first frame update
    void Start()
    {
        Continue = GameObject.Find("Continue");
        Quit = GameObject.Find("Quit");
        eventsystem = GameObject.Find("EventSystem").GetComponent<EventSystem>();

        // GameObject.Find only returns active objects, so each object is looked up before it is
        // hidden.
        Continue.SetActive(false);
        Quit.SetActive(false);

        Mode = GameObject.Find("Mode");
        Mode.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (fadeIn)
        {
            if(alphaButton < 1)
            {
                alphaButton += Time.deltaTime;

                Continue.GetComponent<Image>().color = new Color(0.4622642f, 0.3011721f, 0f, alphaButton);
                Continue.GetComponentInChildren<TextMeshProUGUI>().color = new Color(1, 1, 1, alphaButton);
                Quit.GetComponent<Image>().color = new Color(0.4622642f, 0.3011721f, 0f, alphaButton);
                Quit.GetComponentInChildren<TextMeshProUGUI>().color = new Color(1, 1, 1, alphaButton);
            }
        }
        else
        {
            if (alphaButton > 0)
            {
                alphaButton -= Time.deltaTime;

                Continue.GetComponent<Image>().color = new Color(0.4622642f, 0.3011721f, 0f, alphaButton);
                Continue.GetComponentInChildren<TextMeshProUGUI>().color = new Color(1, 1, 1, alphaButton);
                Quit.GetComponent<Image>().color = new Color(0.4622642f, 0.3011721f, 0f, alphaButton);
                Quit.GetComponentInChildren<TextMeshProUGUI>().color = new Color(1, 1, 1, alphaButton);
            }
            else
            {
                // This fires once per fade-out because it deactivates Continue. At startup
                // Continue is already hidden and alpha is 0, so nothing happens.
                if(Continue.activeSelf == true)
                {
                    Continue.SetActive(false);
                    Quit.SetActive(false);
                    Mode.SetActive(true);

                    Mode.GetComponent<Mode>().Activate();

                    Mode.GetComponent<Mode>().FadeIn();

                    // Mode's first button becomes the selected object, so navigation starts in the
                    // new menu.
                    eventsystem.SetSelectedGameObject(Mode.GetComponent<Mode>().Button[0]);
                }
            }
        }
        
        
    }

    public void FadeIn()
    {
        fadeIn = true;

        if (!Continue.activeSelf)
        {
           Continue.SetActive(true);
           Quit.SetActive(true);
        }
        
    }

    public void FadeOut()
    {
        fadeIn = false;
        // With StopFade set, the fade components stop writing the image colour, which leaves
        // Update's alpha in control.
        Continue.GetComponent<fade>().StopFade = true;
        Quit.GetComponent<fade>().StopFade = true;
    }

    public void Activate()
    {
        // Mode and Difficulty call this and then FadeIn, since this method does not touch fadeIn
        // or alpha.
        eventsystem.SetSelectedGameObject(Continue);
        Continue.SetActive(true);
        Quit.SetActive(true);
        Continue.GetComponent<fade>().StopFade = false;
        Quit.GetComponent<fade>().StopFade = false;
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
