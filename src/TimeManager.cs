/*
 * Advances a day counter every secondsUntilNextDay seconds while Loop is looping. It also mirrors
 * Loop's lap count for the UI and toggles game speed between 1x and 2x with Space.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour
{
    [SerializeField] public int dayCount = 1;
    Loop _loopScript;
    [SerializeField] int secondsUntilNextDay = 10;
    float timer;
    [SerializeField] int seconds;
    public int _loopCount;
    public bool doubleTime;
    bool canSwap;

    private void Awake()
    {
        _loopScript = FindObjectOfType<Loop>();
    }

    private void Update()
    {

        _loopCount = _loopScript.loopCount;

        if (_loopScript.looping == true)
        {
            // Time.deltaTime is scaled, so at 2x speed days pass twice as fast in real time.
            timer += Time.deltaTime;
        }
        else
        {
            timer = timer;
        }

        seconds = Mathf.FloorToInt(timer);

        // With the default of 10, ten seconds of looping moves day 1 to day 2. Resetting to 0
        // discards the leftover fraction of a second.
        if (timer >= secondsUntilNextDay)
        {
            IncrementDay();
            timer = 0;
        }

        // Time.timeScale is global, so the toggle affects every scaled timer and movement.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (doubleTime == true)
            {
                Time.timeScale = 1f;
                doubleTime = false;
            }
            else if(doubleTime == false)
            {
                Time.timeScale = 2f;
                doubleTime = true;
            }
        }

    }

    void IncrementDay()
    {
        dayCount++;
    }

}
