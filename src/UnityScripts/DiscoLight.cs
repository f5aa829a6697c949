/*
 * While Globals.doDisco is set, dims the three base lights and drives two extra lights from the
 * loudness of the audio being heard. Loudness is the root mean square of the listener's output,
 * summed over two channels. Otherwise the base lights go back to 1 and the extra two go off.
 */
using UnityEngine;

public class DiscoLight : MonoBehaviour
{
	public Light lightL;
	public Light lightR;
	public Light lightF;
	
	public Light light1;
	public Light light2;
	
	private int qSamples;
	private float[] samples;
	
	public DiscoLight()
	{
		qSamples = 4096;
	}
	// Use this for initialization
	public virtual void Start () 
	{
		samples = new float[qSamples];
	}

	
	public virtual float GetRMS(int channel)
	{
		AudioListener.GetOutputData(samples, channel);
		float intensity = 0;
		for (int i=0; i<qSamples; i++)
		{
			intensity = intensity + (samples[i]*samples[i]); 
		}
		return Mathf.Sqrt(intensity/qSamples);
	}
	
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if( Globals.doDisco )
		{
			lightL.intensity = 0.1f;
			lightR.intensity = 0.1f;
			lightF.intensity = 0.4f;
			
			float lvl = GetRMS(0);
			lvl = lvl + GetRMS(1);
			
			// At a summed RMS of 0.05 both lights are 0; louder audio raises light1 and lowers
			// light2 by the same amount.
			light1.intensity = -5+(lvl*100);
			light2.intensity = 5-(lvl*100);
			
		}else
		{
			// only default lighting
			lightL.intensity = 1;
			lightR.intensity = 1;
			lightF.intensity = 1;
			light1.intensity = 0;
			light2.intensity = 0;
		}
		
	}
	
	public virtual void Main(){}
}
