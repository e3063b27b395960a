/*
 * Base for network packages: action id, action, timeout flag, error message and code, user data
 * and reader.
 */
using System;

public abstract class NetPackage
{
	protected NetPackage()
	{
	}

	public int ActionId { get; set; }
	public GameAction Action { get; set; }
	public bool IsOverTime { get; set; }
	public string ErrorMsg { get; set; }
	public int ErrorCode { get; set; }
	public object UserData { get; set; }
	public NetReader Reader { get; set; }
}
