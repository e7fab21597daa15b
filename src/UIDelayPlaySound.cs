using UnityEngine;

/// <summary>
/// Plays the specified sound on click.
/// </summary>

public class UIDelayPlaySound : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}

	public AudioClip audioClip;
	/// <summary>
	/// Only the selected event plays a sound; OnHover and OnPress tell the two cases apart by their
	/// bool.
	/// </summary>
	public Trigger trigger = Trigger.OnClick;
	[Range( 0f, 1f )]
	public float volume = 1f;
	/// <summary>
	/// When delay is zero or the game is paused, the sound plays at once, since Invoke waits in
	/// scaled time. While a play is pending, further triggers are ignored.
	/// </summary>
	public float delay = 0.8f;
	[Range( 0f, 2f )]
	public float pitch = 1f;

	/// <summary>
	/// Play the sound on hover.
	/// </summary>

	void OnHover (bool isOver) { if (enabled && ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut))) { if ( delay > 0f && Time.timeScale > 0f ) { if (!IsInvoking("PlaySound")) Invoke("PlaySound", delay); } else PlaySound(); } }

	/// <summary>
	/// Play the sound on press.
	/// </summary>

	void OnPress (bool isPressed) { if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) { if ( delay > 0f && Time.timeScale > 0f ) { if (!IsInvoking("PlaySound")) Invoke("PlaySound", delay); } else PlaySound(); } }

	/// <summary>
	/// Play the sound on click.
	/// </summary>

	void OnClick() { if (enabled && trigger == Trigger.OnClick) { if ( delay > 0f && Time.timeScale > 0f ) { if (!IsInvoking("PlaySound")) Invoke("PlaySound", delay); } else PlaySound(); } }

	/// <summary>
	/// Play the sound.
	/// </summary>

	void PlaySound () { NGUITools.PlaySound(audioClip, volume, pitch); }
}
