// Several Tray files (the ShowControl mode view models, PlayerViewModel, PlayerLogViewModel,
// StartupViewModel) use the player contracts without importing ZenriVel.PlayerLib.
global using ZenriVel.PlayerLib;
