// The game's enums: level states, dialog buttons, layouts and server codes.

public enum GameState
{
	WaitStart,
	Playing,
	HintPower,
	HintRotation,
	HintMove,
	HintSpeed,
	HintDirection,
	HintHalo,
	HintCamera,
	HintLandPower,
	WaitWin,
	UnlockHint,
	Explosion,
	GameOver
}

public enum ResultType
{
	Win,
	Crash,
	TimeUp
}

public enum ResultButton
{
	Home,
	Stage,
	Restart,
	Next
}

public enum RetryButton
{
	Retry,
	Next
}

public enum PlaneButton
{
	Close,
	Drive,
	Restore
}

public enum PauseButton
{
	Continue,
	Home,
	Restart,
	Stage,
	Set
}

public enum SettingButton
{
	Close
}

// Message box buttons: close (x), yes (ok) and no (cancel).
public enum SHButton
{
	Close,
	Yes,
	No
}

public enum ADLayout
{
	topLeft,
	topRight,
	bottomLeft,
	bottomRight
}

public enum ValueKey
{
	Coin,
	Gold
}

// number: an amount by SHFormatter.CurrencyFormat; time: seconds by SHFormatter.TimeFormat.
public enum SHDigitalType
{
	number,
	time
}

public enum StrechType
{
	width,
	height,
	both
}

public enum CameraPositionType
{
	FirstPersonCamera,
	ThirdPersonFollowCamera,
	ThirdPersonFreeCamera
}

public enum PropellerState
{
	Low,
	High
}

public enum ControlAxis
{
	Horizontal,
	Vertical
}

public enum UndercartInstruction
{
	LayDown,
	PackUp
}

// Reply status; 0 (a reply never filled in) is not a success.
public enum SHStatus
{
	statusNone = 0,
	statusSuccess = 1,
	statusFailed = 2
}

public enum SHTypeDevice
{
	deviceIOS = 1,
	deviceAndroid = 2
}

public enum SHTypeIapGoods
{
	goodsNone = 0,
	goodsUnlock = 1
}

public enum SHTypeIapVerify
{
	verifyNone = 0,
	verifyValid = 1,
	verifyInvalid = 2
}
