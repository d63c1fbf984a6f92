/*
 * Measures elapsed time against Time.timeSinceLevelLoad by subtracting the start time and the
 * total time spent paused. Toggle reports true each time at least timeDelay seconds have passed
 * since it last fired, and it counts those firings. Reads are live only after StartTimer and
 * between pause and a matching resume.
 */
using UnityEngine;

public class Timer
{
    private int toggleCounter = 0;

    public bool isStarted = false;
    public bool isPaused = false;

    private float timeDelay = 0.0f;

    private double start = -1;
    private double startTime = -1;
    /// <summary>
    /// This holds the last computed elapsed value, and ResetTimer does not clear it, so reads
    /// before the first start return -1.
    /// </summary>
    private double seconds = -1;
    private double start_paused_seconds = -1;
    private double paused_seconds = -1;

    public void ResetTimer()
    {
        isStarted = false;
        start_paused_seconds = 0;
        paused_seconds = 0;
        isPaused = false;
        start = Time.timeSinceLevelLoad;
        startTime = 0;
        toggleCounter = 0;
    }

    public void ResetToggleCounter ()
    {
		toggleCounter = 0;
    }

    public void Stop()
    {
        ResetTimer();
        isPaused = false;
        isStarted = false;
    }

    public int GetToggleCount ()
    {
		return toggleCounter;
    }

    public void StartTimer()
    {
        if (isStarted)
        {
            return;
        }

        ResetTimer();
        startTime = 0;
        start = Time.timeSinceLevelLoad;
        isStarted = true;
        isPaused = false;
    }

    public void pause()
    {
        start_paused_seconds = Time.timeSinceLevelLoad;
        isPaused = true;
    }

    public void resume()
    {
        isPaused = false;
        // A pause at 5 followed by a resume at 8 adds 3 to paused_seconds.
        paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
    }

    public void SetTimeDuration(float t)
    {
        timeDelay = t;
    }

    /// <summary>
    /// Moving start later shrinks elapsed time; for example, with start at 2 and the level at 10,
    /// Increment(3) drops elapsed from 8 to 5. If start passes the current time, the timer resets
    /// and stops.
    /// </summary>
    public void Increment(float t)
    {
        start += t;
        if (start > Time.timeSinceLevelLoad) {
            ResetTimer();
        }
    }

    public void Decrement(float t)
    {
        start -= t;
        if (start < 0)
        {
            ResetTimer();
        }
    }

	public int GetElapsedTime ()
    {
        if (!isPaused && isStarted)
        {
            seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (int) seconds;
        }
		// When the timer is paused or not started, this returns the value cached by the last live
		// read.
		return (int) seconds;
    }

	public float GetElapsedSeconds ()
    {
        if (!isPaused && isStarted)
        {
            seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (float) seconds;
        }
		return (float) seconds;
    }

    public bool Toggle()
    {
        if (!isPaused && isStarted)
        {
            seconds = Time.timeSinceLevelLoad - start - paused_seconds;
            // Each interval is measured from the moment of the last firing. With timeDelay 2, a
            // firing at 2.1 makes the next one possible no earlier than 4.1.
            if (seconds - startTime >= timeDelay)
            {
                startTime = seconds;
				toggleCounter ++;
                return true;
            }
            return false;
        }
        return false;
    }
}
