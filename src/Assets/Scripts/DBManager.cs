/// <summary>
/// Static session state: loggedIn is true whenever uname is non-null, and logOut nulls it.
/// </summary>
public class DBManager
{
    public static string uname;

    public static bool loggedIn
    {
        get
        {
            return uname != null;
        }
    }

    public static void logOut()
    {
        uname = null;
    }
}
