/*
 * Serializable data holder that pairs a double target_location with float motion values and uint
 * timing fields, with no logic of its own.
 */
using System;
namespace EvneDor;

[Serializable]
public class JogDebugDataSet_Pos
{
	public uint collect_period
	{
		get;
		set;
	}

	public double target_location
	{
		get;
		set;
	}

	public float motion_vel
	{
		get;
		set;
	}

	public float motion_acc
	{
		get;
		set;
	}

	public float motion_jerk
	{
		get;
		set;
	}

	public uint motion_delay
	{
		get;
		set;
	}

	/// <summary>
	/// This public field has no initializer, so it stays null until assigned.
	/// </summary>
	public byte[] enable_config;
}
