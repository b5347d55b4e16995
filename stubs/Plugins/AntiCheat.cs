// Stand-in for Code Stage Anti-Cheat Toolkit (namespace only; the game uses no type from it).
namespace CodeStage.AntiCheat.ObscuredTypes
{
}
