// Stand-in for the tweening library: only its namespace, which player.cs names and does not use.
namespace DG.Tweening { }
