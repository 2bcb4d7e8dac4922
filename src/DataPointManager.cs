using System.Collections;
using UnityEngine;

/// <summary>
/// Records a data point: a timer started and stopped around it, and each result set while it runs,
/// kept as the timer's reading at that moment in a list of right and a list of wrong results.
/// </summary>
public class DataPointManager
{
    private static DataPointManager instance;

    public static DataPointManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DataPointManager();
            }
            return instance;
        }
    }

    private float startTime;
    private float stopTime;
    private bool running;
    private ArrayList rightResults = new ArrayList();
    private ArrayList wrongResults = new ArrayList();

    /// <summary>
    /// Starts a new data point: the timer reads 0 and the earlier results are dropped.
    /// </summary>
    public void startTimer()
    {
        startTime = Time.realtimeSinceStartup;
        running = true;
        rightResults.Clear();
        wrongResults.Clear();
    }

    public void stopTimer()
    {
        stopTime = Time.realtimeSinceStartup;
        running = false;
    }

    public void setResult(bool result)
    {
        float seconds = (running ? Time.realtimeSinceStartup : stopTime) - startTime;
        if (result)
        {
            rightResults.Add(seconds);
        }
        else
        {
            wrongResults.Add(seconds);
        }
    }

    /// <summary>
    /// The timer's readings, in seconds, at which results equal to result were set.
    /// </summary>
    public ArrayList getResult(bool result)
    {
        return result ? rightResults : wrongResults;
    }
}
