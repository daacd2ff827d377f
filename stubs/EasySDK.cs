// Stand-in for the EasySDK share and feedback service: a plain stand-in that prints what the game hands it.
public class EasySDK {
	public static void CallShare(string text, string title) {
		System.Console.WriteLine("share: " + title + " | " + text);
	}

	public static void CallFeedBack() {
		System.Console.WriteLine("feedback");
	}
}
