// Stand-in for the PlayMaker namespace that RectWorld_Edits9.cs opens; nothing from it is used.
namespace HutongGames.PlayMaker { }
