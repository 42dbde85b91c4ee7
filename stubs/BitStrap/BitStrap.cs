// Stand-in for BitStrap: src only names the namespace in a using line.
namespace BitStrap
{
    internal static class Placeholder { }
}
