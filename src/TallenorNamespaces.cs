// Empty declaration: `using Tallenor;` (GameSceneManagerBase.cs, GameStoreSceneManager.cs) needs this namespace to exist, though no name in it is used.
namespace Tallenor { }
