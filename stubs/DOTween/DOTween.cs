// Stand-in for DOTween: the scripts import DG.Tweening but call none of its API, so the namespace is empty.
namespace DG.Tweening
{
}
