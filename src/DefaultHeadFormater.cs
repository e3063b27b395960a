using System;
using System.Text;
using Newtonsoft.Json;

class DefaultHeadFormater : IHeadFormater
{
	/// <summary>
	/// A null result or any exception returns false, with head and body left null.
	/// </summary>
	public bool TryParse(string data, NetworkType type, out PackageHead head, out object body)
	{
		body = null;
		head = null;
		try
		{
			ResponseBody res = JsonConvert.DeserializeObject<ResponseBody>(data);
			if (res == null)
			{
				return false;
			}
			head = new PackageHead();
			head.StatusCode = res.StateCode;
			head.Description = res.StateDescription;
			body = res.Data;
		}
		catch (System.Exception)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Layout: total length, status, msg id, description, action id, time string, then body. Ints
	/// use machine byte order. A head cut short (under four bytes, or a string that runs past the
	/// end) returns false, with head and body left null.
	/// </summary>
	public bool TryParse(byte[] data, out PackageHead head, out byte[] bodyBytes)
	{
		bodyBytes = null;
		head = null;
		int pos = 0;
		if (data == null || data.Length == 0)
		{
			return false;
		}
		try
		{
			int len = GetInt(data, ref pos);
			// The length prefix counts the whole array, including itself.
			if (len != data.Length)
			{
				return false;
			}
			head = new PackageHead();
			head.StatusCode = GetInt(data, ref pos);
			head.MsgId = GetInt(data, ref pos);
			head.Description = GetString(data, ref pos);
			head.ActionId = GetInt(data, ref pos);
			head.StrTime = GetString(data, ref pos);
		}
		catch (ArgumentException)
		{
			head = null;
			return false;
		}
		int dataLen = data.Length - pos;
		if (dataLen > 0)
		{
			bodyBytes = new byte[dataLen];
			Buffer.BlockCopy(data, pos, bodyBytes, 0, dataLen);
		}
		else
		{
			// An empty body gives a zero-length array, not null.
			bodyBytes = new byte[0];
		}
		return true;
	}

	public byte[] BuildHearbeatPackage()
	{
		NetWriter instance = NetWriter.Instance;
		instance.writeInt32("actionId", 1);
		byte[] ret = instance.PostData();
		// The writer is a shared instance, so it is reset for the next packet.
		NetWriter.resetData();
		return ret;
	}

	/// <summary>
	/// Length-prefixed UTF-8. A length of zero or less returns an empty string and consumes no
	/// bytes.
	/// </summary>
	private string GetString(byte[] data, ref int pos)
	{
		string ret = string.Empty;
		int len = GetInt(data, ref pos);
		if (len > 0)
		{
			ret = System.Text.Encoding.UTF8.GetString(data, pos, len);
			pos += len;
		}
		return ret;
	}

	private int GetInt(byte[] data, ref int pos)
	{
		int ret = BitConverter.ToInt32(data, pos);
		pos += 4;
		return ret;
	}
}
