// Stand-in for the client network library's reply head types: PackageHead (what a head formatter
// reads from a reply), IHeadFormater (implemented by the game's DefaultHeadFormater) and the
// NetworkType and ResponseContentType enums the game's code names. Compiled into the game assembly
// with the rest of stubs/Net. The code names no member of the two enums.
public class PackageHead
{
    public int StatusCode { get; set; }
    public int MsgId { set { } }
    public int ActionId { get; set; }
    public string Description { get; set; }
    public string StrTime { set { } }
}

public interface IHeadFormater
{
}

public enum NetworkType
{
}

public enum ResponseContentType
{
}
