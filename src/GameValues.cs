/*
 * Static settings shared across scenes: the wave, mode, timing and economy values that GameGUI
 * reads each round.
 */
using UnityEngine;

public class GameValues {

	public static int wavenum;
	public static int totalducks;
	public static int spawnlimit;
	public static int scoremultiple;
	public static int coinmultiple;
	public static int reloadcapacity;
	public static int levelno;
	public static float time;
	public static float speed;
	public static bool isdrag;
}
