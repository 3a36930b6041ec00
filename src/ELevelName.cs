/*
 * Level names; TitleDefault is -1, so None is 0 and Start is 1.
 */
using UnityEngine;

public enum ELevelName
{
	TitleDefault = -1,
	None,
	Start,
	Robot,
	RobotTestingGround,
}
