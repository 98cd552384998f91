/*
 * Starts the named background track at Volume when the scene starts. When AutoPlay is off,
 * StartAudioOnEvent starts it later.
 */
using UnityEngine;

public class PlayBSO : MonoBehaviour
{
	public string Musica;

	public float Volume;

	public bool AutoPlay = true;

	private void Start()
	{
		if (this.AutoPlay)
		{
			SoundManager.PlayAudioBSO(this.Musica, this.Volume);
		}
		else
		{
			// Without autoplay, only the global listener volume is reset to full.
			AudioListener.volume = 1f;
		}
	}

	private void Update()
	{
	}

	public void StartAudioOnEvent()
	{
		SoundManager.PlayAudioBSO(this.Musica, this.Volume);
	}
}
