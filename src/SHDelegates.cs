/*
 * Declares delegate types only. The dialog ones pass the button that closed the dialog as a value
 * of that dialog's own enum. UnityEngine is imported for Vector2 in StretchFixedSizeChanged.
 */
using UnityEngine;

// The game's callbacks, with the signatures their raisers call.

public delegate void loginDidFinish(SHInterface net, SHRcvLogin result);

public delegate void SHMessageBoxDelegate(SHButton button);
public delegate void SHLoadingBoxCancelled();

public delegate void MoneyChanged();
public delegate void DataChanged(string datasourceID);
public delegate void CheckStateChanged(int planeId);

/// <summary>
/// Each of these five takes a different enum, so a handler can only be attached to the dialog whose
/// buttons it expects, for example PlaneButton.Drive.
/// </summary>
public delegate void PlaneDidCloseWithButton(PlaneButton button);
public delegate void ResultDidCloseWithButton(ResultButton button);
public delegate void RetryDidCloseWithButton(RetryButton button);
public delegate void PauseDidCloseWithButton(PauseButton button);
public delegate void SettingDidCloseWithButton(SettingButton button);

public delegate void SliderValueChanged(UISlider slider);
public delegate void AnimaionDidFinished(SHAnimationDigital animation);
public delegate void StretchFixedSizeChanged(UIWidget widget, Vector2 offset);
