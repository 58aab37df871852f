/// <summary>
/// Holds the one shared instance of T, made on first use; T's own constructor stays public, so
/// other instances can still be made directly.
/// </summary>
public class SingletonHolder<T> where T : new()
{
	private static readonly T instance = new T();

	public static T Instance()
	{
		return instance;
	}
}
