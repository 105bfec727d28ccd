/*
 * Plays an intro driven by a running timer and one shared alpha. The first logo fades in, then
 * fades out between seconds 3 and 5, and the game logo fades in as the music starts. Finally the
 * Play button appears. The two booleans move the phases forward and never reset, and alpha goes
 * back to 0 before the Play button phase.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Logo : MonoBehaviour
{
    GameObject logoEvvivio;
    GameObject logoGame;

    AudioSource music;
    GameObject playButton;

    bool logoAlreadySpawn = false;
    bool gameLogoDisplayed = false;

    float alphaLogo = 0;
    float timer = 0;

    // Start is called before the first frame update
    void Start()
    {
        logoGame = GameObject.Find("logoGame");
        logoEvvivio = GameObject.Find("logoEvvivio");
        music = GameObject.Find("Music").GetComponent<AudioSource> ();
        playButton = GameObject.Find("Play");

        // Everything starts fully transparent and Play starts hidden, so only the Update phases
        // reveal them.
        logoEvvivio.GetComponent<TextMeshProUGUI>().color = new Color(0, 0, 0, 0);
        logoGame.GetComponent<TextMeshProUGUI>().color = new Color(0, 0, 0, 0);
        playButton.GetComponentInChildren<TextMeshProUGUI>().color = new Color(0, 0, 0, 0);
        playButton.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        playButton.SetActive(false);
        logoEvvivio.SetActive(true) ;
        

    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        if (!logoAlreadySpawn)
        {
            if (alphaLogo < 1)
            {
                alphaLogo += Time.deltaTime;
                logoEvvivio.GetComponent<TextMeshProUGUI>().color = new Color(255, 255, 255, alphaLogo);
            }
            else if (alphaLogo > 1)
            {
                logoAlreadySpawn = true;
            }
        }
        else if (!gameLogoDisplayed)
        {
            // Any positive alpha takes this branch while the timer is between 3 and 5, so the game
            // logo below only climbs steadily once the timer passes 5. Before 3, neither branch
            // runs and the first logo holds at full alpha.
            if (alphaLogo > 0 && timer >3 && timer < 5)
            {
                alphaLogo -= Time.deltaTime;
                logoEvvivio.GetComponent<TextMeshProUGUI>().color = new Color(255, 255, 255, alphaLogo);
            }
            else if (alphaLogo < 1)
            {
                alphaLogo += Time.deltaTime;
                logoGame.GetComponent<TextMeshProUGUI>().color = new Color(255, 255, 255, alphaLogo);
                if (!music.isPlaying)
                {
                    music.Play();
                }
            }

            // The game logo reaches 1 about a second after it starts climbing, then holds until
            // the timer passes 7.
            if (alphaLogo > 1 && timer > 7)
            {
                logoEvvivio.SetActive(false);
                gameLogoDisplayed = true;
                alphaLogo = 0;
            }
        }
        else if (alphaLogo < 1)
        {
            alphaLogo += Time.deltaTime;
            if (!playButton.activeSelf)
            {
                playButton.SetActive(true);
            }
            playButton.GetComponentInChildren<TextMeshProUGUI>().color = new Color(255, 255, 255, alphaLogo);
            playButton.GetComponent<Image>().color = new Color(0.4622642f, 0.3011721f, 0f, alphaLogo);

        }



        
    }
}
