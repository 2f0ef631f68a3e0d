/*
 * Applies one of three graphics presets by setting the target frame rate, the screen resolution
 * scale and the shadow settings, then raises OnQualityChanged. The stored preset is reapplied each
 * time a game starts, while going idle turns shadows off; IdleSet also runs once, one second after
 * Awake. The screen size is captured in Awake, so presets scale the original size rather than an
 * already reduced one.
 */
using UnityEngine;
using System;

public class QualityManager : MonoBehaviourSingleton<QualityManager>
{
	private GraphicsQualityType _qualityType;


	public  event  Action OnQualityChanged;

	public ShadowQuality _shadow;

	private int _screenWidth;
	private int _screenHeight;    

	void Awake()		
	{
		base.Awake ();

		_screenWidth = Screen.width;
		_screenHeight = Screen.height;

		MonoBehaviourSingleton<GameController>.Instance.OnGameIdleEvent += IdleSet;
		MonoBehaviourSingleton<GameController>.Instance.OnGameStartEvent += PlaySet;

		Invoke ("IdleSet", 1f);
	}

	void IdleSet()
	{
		_shadow.EnableShadow(false);
	}

	void PlaySet()
	{
		SetQuality(_qualityType);
	}

	public GraphicsQualityType GetQualityType()
	{
		return _qualityType;
	}
	
	/// <summary>
	/// Sets the quality.
	/// </summary>
	/// <param name="qualityType">Quality type.</param>
	public void SetQuality(GraphicsQualityType qualityType)
	{
		_qualityType = qualityType;
		switch(qualityType)
		{
		case GraphicsQualityType.High:
			Application.targetFrameRate = 60;
			Screen.SetResolution(_screenWidth,_screenHeight,true);
			_shadow.EnableShadow(true);
			_shadow.SetQuality(false);
            EnableCameraEffect(true);
			break;
		case GraphicsQualityType.Mid:
			Application.targetFrameRate = 45;

			// Mid uses 90 percent of the size, so 1920x1080 becomes 1728x972; Low uses 70 percent,
			// giving 1344x756.
			Screen.SetResolution((int)(_screenWidth*0.9f),(int)(_screenHeight*0.9f),true);

			_shadow.EnableShadow(true);
			_shadow.SetQuality(false);
            EnableCameraEffect(false);
			break;
		case GraphicsQualityType.Low:
			Application.targetFrameRate = 45;

			Screen.SetResolution((int)(_screenWidth*0.7f),(int)(_screenHeight*0.7f),true);
			if(_shadow!=null)
			{
				_shadow.EnableShadow(true);
				_shadow.SetQuality(true);

			}
			EnableCameraEffect(false);
			break;
		}

		if(OnQualityChanged!=null)
			OnQualityChanged();

	}

	public void EnableCameraEffect(bool enable)
	{
	}
}
