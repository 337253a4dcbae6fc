/*
 * Each frame, reads the frequency spectrum of this object's AudioSource into a reused buffer and
 * hands it to the music UI.
 */
using UnityEngine;

public class AudioVisualization : MonoBehaviour {  

	private AudioSource audio;  
	public LineRenderer lineLeft;  
	public LineRenderer lineRight;  
	public GameObject cube;  
	public Transform[] cubeTransformLeft;  
	public Transform[] cubeTransformRight;  
	private Vector3 cubePosLeft;  
	private Vector3 cubePosRight;  
	/// <summary>
	/// Unity's spectrum call needs a power-of-two length from 64 to 8192, so the bin count is 128.
	/// </summary>
	private float[] samples = new float[128];  

	void Start () 
	{  
		audio = GetComponent<AudioSource>();  
	}

    /// <summary>
    /// 播放条
    /// </summary>
    public MusicUI musicUI { get { return UIManager.Instance.GetUI(Config.UIPrefab.MusicUI) as MusicUI; } }

    void Update () 
	{  
		audio.GetSpectrumData(samples,0,FFTWindow.BlackmanHarris);

        musicUI.SetWidth(samples);
	}

}
