/*
 * Each frame, writes the day count, lap count and time scale to UI text, and toggles the controls
 * panel with F1.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{

    [SerializeField] Text dayCountText;
    [SerializeField] Text loopCountText;
    [SerializeField] Text timeScaleValueText;
    [SerializeField] GameObject controls;
    TimeManager _timeManager;

    // Start is called before the first frame update
    void Start()
    {
        // Needs a TimeManager in the scene.
        _timeManager = FindObjectOfType<TimeManager>();
    }

    // Update is called once per frame
    void Update()
    {

        dayCountText.text = _timeManager.dayCount.ToString();
        loopCountText.text = _timeManager._loopCount.ToString();
        // Shows, for example, "2x" during double time.
        timeScaleValueText.text = Time.timeScale.ToString() + "x";

        if (Input.GetKeyDown(KeyCode.F1))
        {
            if (controls.activeSelf == true)
            {
                controls.SetActive(false);
            }
            else
            {
                controls.SetActive(true);
            }
        }

    }
}
