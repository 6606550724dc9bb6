// Stand-in for the text package's namespace (TMPro), which the game only names in using directives.
namespace TMPro
{
    internal static class NamespaceHolder
    {
    }
}
