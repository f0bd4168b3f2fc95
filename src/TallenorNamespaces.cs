// Empty declarations: `using Tallenor;` and `using Menu.Movies;` (GameSceneManagerBase.cs, GameStoreSceneManager.cs) need these namespaces to exist, though no name in them is used.
namespace Tallenor { }
namespace Menu.Movies { }
