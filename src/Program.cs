/// <summary>
/// Starts the program by running Tests.Run and nothing else.
/// </summary>
internal static class Program
{
    public static void Main()
    {
        Tests.Run();
    }
}
