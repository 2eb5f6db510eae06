/// <summary>
/// Declares plain enums whose members take implicit values counting up from zero, so reordering
/// members changes any stored or compared numbers.
/// </summary>
public enum ContractState {
	_cStart,
	_cRestart,
	_cCompleted,
	_cProgress,
	_cFailed
}

public enum GameControllsState{
	_kLeft,
	_kRight,
	_kNone
}

/// <summary>
/// With no access modifier, this enum is internal to its assembly, unlike the public ones around
/// it.
/// </summary>
enum MenuState
{
    kMainMenu,
    kLevelSelect,
    kGarage
}

public enum MoveState{
	_kNeitral,
	_kFront,
	_kRear,
	_kBreak
}

public enum SuspensionType{
	_kAWD,
	_KFWD,
	_kRWD
}

public enum TrigerType{
	kStart,
	kFinish,
	kSecret
}

public enum UpgradeType{
	kEngine,
	kSuspension,
	kTransmission,
	kWheals
}

public enum Wheal{
	kFront,
	kRear
}
