using UnityEngine;

/// <summary>
/// Sits on the object named SocialSender and opens each network's share page with the record.
/// </summary>
public class SocialController : MonoBehaviour {

	private string message () {
		return System.Uri.EscapeDataString("My record: " + PointController.GetInstance().RECORD + " points!");
	}

	public void shareOnFacebook () {
		Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=https%3A%2F%2Fwww.facebook.com%2Fexamplegamepage&quote=" + message());
	}

	public void shareOnTwitter () {
		Application.OpenURL("https://twitter.com/intent/tweet?text=" + message());
	}
}
