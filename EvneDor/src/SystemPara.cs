/*
 * Serializable holder of sixteen string properties and one uint that stores values without parsing
 * or checking them.
 */
using System;

namespace EvneDor;

[Serializable]
public class SystemPara
{
	/// <summary>
	/// Every string property defaults to null, not an empty string, until it is assigned.
	/// </summary>
	public string controller_ID
	{
		get;
		set;
	}

	public string PC_ID
	{
		get;
		set;
	}

	public string Down_flash_ID
	{
		get;
		set;
	}

	/// <summary>
	/// Version parts are kept as separate strings, so they must be parsed as numbers to order them,
	/// because string comparison puts "10" before "9".
	/// </summary>
	public string Down_main_ver
	{
		get;
		set;
	}

	public string Down_big_ver
	{
		get;
		set;
	}

	public string Down_tiny_ver
	{
		get;
		set;
	}

	public string DSP_ID
	{
		get;
		set;
	}

	public string DSP_main_ver
	{
		get;
		set;
	}

	public string DSP_big_ver
	{
		get;
		set;
	}

	public string DSP_tiny_ver
	{
		get;
		set;
	}

	public string FPGA_ID
	{
		get;
		set;
	}

	public string FPGA_fun_ver
	{
		get;
		set;
	}

	public string FPGA_main_ver
	{
		get;
		set;
	}

	public string FPGA_sub_ver
	{
		get;
		set;
	}

	public string Axis_ID
	{
		get;
		set;
	}

	public string Demo_fun_ver
	{
		get;
		set;
	}

	/// <summary>
	/// This is the only non-string member, and it defaults to 0 when never set.
	/// </summary>
	public uint AxisEnbale
	{
		get;
		set;
	}
}
