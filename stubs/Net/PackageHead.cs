// Stand-in for the client network library's reply head types: PackageHead (what a head formatter
// reads from a reply), IHeadFormater (implemented by the game's DefaultHeadFormater) and the
// NetworkType and ResponseContentType enums its signatures name. Compiled into the game assembly
// with the rest of stubs/Net. The code names no member of the two enums.
public class PackageHead
{
    public int StatusCode { get; set; }
    public int MsgId { get; set; }
    public int ActionId { get; set; }
    public string Description { get; set; }
    public string StrTime { get; set; }
}

public interface IHeadFormater
{
    bool TryParse(string data, NetworkType type, out PackageHead head, out object body);

    bool TryParse(byte[] data, out PackageHead head, out byte[] bodyBytes);

    byte[] BuildHearbeatPackage();
}

public enum NetworkType
{
}

public enum ResponseContentType
{
}
