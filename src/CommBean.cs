/*
 * Base for message objects that LitJson's JsonMapper serializes to JSON and parses back.
 */
using LitJson;
/// <summary>
/// 
/// Json¶ÔÏó»ùÀà
/// 
/// </summary>
public class CommBean
{
	public string message;

	public CommBean ()
	{
	}

	public string toJson()
	{
		return JsonMapper.ToJson(this);
	}

	/// <summary>
	/// Static and generic, so callers choose the target type.
	/// </summary>
	public static T fromJson<T>(string json)  
	{  
		return JsonMapper.ToObject<T>(json);  
	}  
}
