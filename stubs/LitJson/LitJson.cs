// Stand-in for LitJson: src only names the namespace in a using line.
namespace LitJson
{
    internal static class Placeholder { }
}
