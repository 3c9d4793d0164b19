using UnityEngine;

/// <summary>
/// The shop's totals and its panel for too few gems.
/// </summary>
public class GoatCustomization : MonoBehaviour {

	public UILabel MoneyLabel;
	public UILabel GemsLabel;
	public GameObject NoCoinsPanel;

	void Start () {
		updateResources();
	}

	public void updateResources () {
		MoneyLabel.text = PlayerPrefs.GetInt("MONEY").ToString();
		GemsLabel.text = PlayerPrefs.GetInt("GEMS").ToString();
	}

	public void showNoCoinsPanel () {
		NoCoinsPanel.SetActive(true);
	}
}
