/*
 * Shows the selected shop upgrade's name and description, and shows the upgrade button only while
 * that upgrade can be bought; button clicks return through UpgradeCurrent.
 */
using UnityEngine;

public class DescriptionController : MonoBehaviour {
    public TextMesh descriptionName;
    public TextMesh descriptionText;
    public GameObject descriptionPlane;
    private ShopUpgrade selectedUpgrade;
    public UpgradeButton upgradeButton;

    // Use this for initialization
    void Start() {
        descriptionName.text = string.Empty;
        descriptionText.text = "Select an upgrade";
    }

    // Update is called once per frame
    void Update() {

    }

    public void NewDesc(ShopUpgrade su) {
        selectedUpgrade = su;
        descriptionName.text = su.name;
        descriptionText.text = su.description;
        upgradeButton.Toggle(selectedUpgrade.CanUpgrade());
    }

    public void UpgradeCurrent() {
        // Unity object bool check: false before any NewDesc call, so clicks with nothing selected
        // do nothing.
        if (selectedUpgrade) {
            selectedUpgrade.Upgrade();
            upgradeButton.Toggle(selectedUpgrade.CanUpgrade());
        }
    }
}
