using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Animates a button image's alpha along a curve while StopFade is false.
/// </summary>
public class fade : MonoBehaviour
{
    [SerializeField]
    private AnimationCurve fadeCurve = null;

    
    private Image buttonImage = null;
    private float timer = 0f;
    public bool StopFade = true;

    // Start is called before the first frame update
    void Start()
    {
        buttonImage = this.GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!StopFade)
        {
            // The timer keeps running across stop and start, so the curve resumes from where it
            // was rather than from zero.
            timer += Time.deltaTime;
            buttonImage.color = new Color(0.4622642f, 0.3011721f, 0f, fadeCurve.Evaluate(timer));
        }
    }
}
