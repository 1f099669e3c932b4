/*
 * Serializable data holder with the same members and types as JogDebugDataSet_Pos, declared as a
 * separate type.
 */
using System;

namespace EvneDor;

[Serializable]
public class JogDebugDataSet_Vel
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
	/// Null by default, and assigning an array stores a reference to the caller's array, not a
	/// copy.
	/// </summary>
	public byte[] enable_config;
}
