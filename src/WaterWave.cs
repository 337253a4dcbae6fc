/*
 * Feeds ripple parameters to a material and advances the wave distance from the time the component
 * was last enabled. Start takes the material from a SpriteRenderer, else from a UI Image, else
 * from the Inspector field, and sends the fixed factors once. Update then sets the current
 * distance every frame. On a camera, OnRenderImage resends every parameter and blits the frame
 * through the material.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaterWave : MonoBehaviour
{
	public float distanceFactor = 60f;

	[Header("时间系数")]
	public float timeFactor = -30f;

	[Header("sin函数结果系数")]
	public float totalFactor = 1f;

	[Header("波纹宽度")]
	public float waveWidth = 0.6f;

	[Header("波纹扩散的速度")]
	public float waveSpeed = 0.3f;

	[SerializeField]
	private Material material;

	//材质
	private Material _Material;

	private float waveStartTime;

	void Start()
	{
		if (GetComponent<SpriteRenderer>() != null)     // 如果是sprite renderer
		{
			_Material = GetComponent<SpriteRenderer>().material;
		}
		else if (GetComponent<Image>() != null)     // 如果是image
		{
			_Material = GetComponent<Image>().material;
		}
		else     // on a camera: the material set in the Inspector
		{
			_Material = material;
		}
		//把参数传递给材质
		_Material.SetFloat("_distanceFactor", distanceFactor);
		_Material.SetFloat("_timeFactor", timeFactor);
		_Material.SetFloat("_totalFactor", totalFactor);
		_Material.SetFloat("_waveWidth", waveWidth);
	}

	void Update()
	{
		// Distance grows linearly: with waveSpeed 0.3, two seconds after enabling it is 0.6.
		float timeWaveDis = (Time.time - waveStartTime) * waveSpeed;
		_Material.SetFloat("_curWaveDis", timeWaveDis);
	}

	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		//当前的波纹距离

		float curWaveDis = (Time.time - waveStartTime) * waveSpeed;

		//把参数传递给材质
		_Material.SetFloat("_distanceFactor", distanceFactor);
		_Material.SetFloat("_timeFactor", timeFactor);
		_Material.SetFloat("_totalFactor", totalFactor);
		_Material.SetFloat("_waveWidth", waveWidth);
		_Material.SetFloat("_curWaveDis", curWaveDis);
		// The camera's image goes through the wave material to the screen.
		Graphics.Blit(source, destination, _Material);
	}

	void OnEnable()
	{
		// Re-enabling the component restarts the ripple from distance 0.
		waveStartTime = Time.time;
	}
}
