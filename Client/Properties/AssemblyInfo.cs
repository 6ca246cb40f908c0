using System.Runtime.CompilerServices;

// Most of the game's managers are internal; the tests check them directly.
[assembly: InternalsVisibleTo("Game.Tests")]
