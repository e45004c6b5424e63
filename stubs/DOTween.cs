// Stand-in for DOTween: Movecamera names the namespace and calls nothing of it.
namespace DG.Tweening { }
