// Stand-in for DOTween (DG.Tweening): src only names the namespace in a using line.
namespace DG.Tweening
{
    internal static class Placeholder { }
}
