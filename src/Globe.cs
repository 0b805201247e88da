/// <summary>
/// The map pager's state: the current page and the number of pages.
/// </summary>
public class Globe
{
    public static int list_currentIndex = 0;
    public static int list_count = 5;
}
