public enum AngleRotation {
	NONE,
	RIGHT_FW,
	RIGHT_BW,
	LEFT_FW,
	LEFT_BW
}
