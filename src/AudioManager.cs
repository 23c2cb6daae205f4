/*
 * Ties the global listener volume to a UI slider: restores the saved volume on start, shows the
 * off icons only at exactly zero, and saves each change through GameData.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour 
{
	public Slider MusicSlider;
	public RawImage MusicIconObj;
	public RawImage SoundIconObj;
	public Texture MusicOffGUI;
	public Texture MusicOnGUI;
	public Texture SoundOffGUI;
	public Texture SoundOnGUI;

	void Awake()
	{
		MusicSlider.value = GameData.GetMusicVolume();
		// Called once here so the icons and listener volume match the restored value before any
		// slider event.
		OnVolumeChange();
	}
    public void OnVolumeChange()
    {
		AudioListener.volume = MusicSlider.value;
		if (MusicSlider.value == 0.0f)
		{
			MusicIconObj.texture = MusicOffGUI;
			SoundIconObj.texture = SoundOffGUI;
		}
		else
		{
			MusicIconObj.texture = MusicOnGUI;
			SoundIconObj.texture = SoundOnGUI;
		}
		GameData.SetMusicVolume (MusicSlider.value);
	}
	void Update()
	{
		AudioListener.volume = MusicSlider.value;
	}
}
