// Stands in for the Facebook SDK for Unity (Facebook.Unity): only the namespace, nothing from it is called.
namespace Facebook.Unity
{
    public static class FB
    {
    }
}
