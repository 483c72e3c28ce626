using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps a moving average of each accelerometer axis over recent frames, read by GameManager's
/// standby check.
/// </summary>
public class AccelerometerAverager : MonoBehaviour 
{
	public float tempx, tempy, tempz;
	public List<float> x_hist = new List<float>();
	public List<float> y_hist = new List<float>();
	public List<float> z_hist = new List<float>();
	public int sampleCount;
	public float avg_x, avg_y, avg_z;

	private float count_floatx, count_floaty, count_floatz;

	private string y_hist_content;
	
	// performs initial setup of variables
	void Start () 
	{
		// Because a sample is added before the oldest is dropped at this size, each window holds
		// at most 29 samples.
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
		y_hist_content = string.Empty;
		for (int i = 0; i < x_hist.Count; i++)
		{
			tempx = tempx + x_hist[i];
		}
		for (int j = 0; j < y_hist.Count; j++)
		{
			tempy = tempy + y_hist[j];
			y_hist_content = y_hist_content + y_hist[j].ToString() + " ";
		}
		for (int k = 0; k < z_hist.Count; k++)
		{
			tempz = tempz + z_hist[k];
		}

		// Every list already holds the sample added this frame, so these divisors are never zero.
		count_floatx = x_hist.Count;
		count_floaty = y_hist.Count;
		count_floatz = z_hist.Count;

    	avg_x = tempx / count_floatx;
    	avg_y = tempy / count_floaty;
    	avg_z = tempz / count_floatz;
    }
}
