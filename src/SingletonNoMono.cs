/// <summary>
/// One instance of T per run, made on first use.
/// </summary>
public class SingletonNoMono<T> where T : class, new()
{
    private static T mInstance;

    public static T Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new T();
            }
            return mInstance;
        }
    }
}
