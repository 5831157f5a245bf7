// Stand-in for the analytics service: prints each screen sent.
public static class GAnalytics {
	public enum GameScreens { Startup, MainMenu, Shop, Battle }

	public static void SendScreen(GameScreens screen){
		System.Console.WriteLine("GAnalytics screen: " + screen);
	}
}
