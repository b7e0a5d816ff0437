/// <summary>
/// Reads the JSON the SDK login replies carry; the same reader as ReadJson.
/// </summary>
public class SDKReadJson
{
    public static bool ReadObj<T>(string sJson, ref T t)
    {
        return ReadJson.ReadObj<T>(sJson, ref t);
    }
}
