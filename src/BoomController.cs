/*
 * Shared enums for target rings, game mode and light-shaft shadowmap mode. The file holds no
 * logic.
 */
using UnityEngine;
using LunarConsolePlugin;

public enum MultiTargetList
{
    BullsEye, OuterSircle1, OuterCircle2,
    OuterCircle3, OuterCircle4, OuterCircle5,
    OuterCircle6, OuterCircle8
};

public enum GameMode{

	FreeMode,
	CareerMode
}

public enum LightShaftsShadowmapMode {
    Dynamic = 0,
    Static = 1
}
