/*
 * Serializable data holder for jog debug settings, with no logic of its own.
 */
using System;
namespace EvneDor;

[Serializable]
public class JogDebugDataSet_Cur
{
	public uint collect_period
	{
		get;
		set;
	}

	public float CMD_current
	{
		get;
		set;
	}

	public uint CMD_current_hold
	{
		get;
		set;
	}

	public uint delay
	{
		get;
		set;
	}

	/// <summary>
	/// Public field, not a property, so it stays null until set.
	/// </summary>
	public byte[] enable_config;
}
