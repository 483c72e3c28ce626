/*
 * Keeps a sliding window of recent accelerometer readings and publishes their per-axis mean in
 * avg_x, avg_y and avg_z every frame, where GameManager's standby check reads them.
 */
using UnityEngine;
using System.Collections.Generic;

public class AccelerometerAverager : MonoBehaviour 
{
	public float tempx, tempy, tempz;
	public List<float> x_hist = new List<float>();
	public List<float> y_hist = new List<float>();
	public List<float> z_hist = new List<float>();
	public int sampleCount;
	public float avg_x, avg_y, avg_z;
	
	// performs initial setup of variables
	void Start () 
	{
		sampleCount = 30;
		avg_x = 0.0f;
		avg_y = 0.0f;
		avg_z = 0.0f;
    }

	// tracks acceleration change to calculate average acceleration
    void Update()
    {
		x_hist.Add(Input.acceleration.x);
    	y_hist.Add(Input.acceleration.y);
    	z_hist.Add(Input.acceleration.z);

    	// The new sample is added before trimming, so a full list holds sampleCount - 1 readings.
    	// With sampleCount 30, the 30th add is followed by a removal, leaving 29.
    	if (x_hist.Count >= sampleCount)
    	{
      		x_hist.RemoveAt(0);
    	}
    	if (y_hist.Count >= sampleCount)
    	{
      		y_hist.RemoveAt(0);
    	}
    	if (z_hist.Count >= sampleCount)
    	{
      		z_hist.RemoveAt(0);
    	}

		tempx = 0;
		tempy = 0;
		tempz = 0;
		for (int i = 0; i < x_hist.Count; i++)
		{
			tempx = tempx + x_hist[i];
		}
		for (int j = 0; j < y_hist.Count; j++)
		{
			tempy = tempy + y_hist[j];
		}
		for (int k = 0; k < z_hist.Count; k++)
		{
			tempz = tempz + z_hist[k];
		}

    	// Each list holds at least the sample just added, so the divisor is never zero here.
    	avg_x = tempx / x_hist.Count;
    	avg_y = tempy / y_hist.Count;
    	avg_z = tempz / z_hist.Count;
    }
}
