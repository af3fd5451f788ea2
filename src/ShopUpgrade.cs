/*
 * Drives one shop upgrade track: on start it reads the player's level for the track named Control
 * or Spin, lays out nodeNum level markers across totalSpace and colours those below the level as
 * unlocked. Clicking it hands it to DescriptionController, which calls CanUpgrade and Upgrade; a
 * successful purchase advances the level, repaints the next marker, writes the level back to the
 * player and refreshes the price and gold texts.
 */
using UnityEngine;

public class ShopUpgrade : MonoBehaviour {
    public int currentLevel;
    public int nextUpgradeCost;
    public int nodeNum = 1;
    public float totalSpace;
    public float padding;
    public ShopUpgradeNode nodeTemplate;
    public string description;
    public DescriptionController descControl;
    public TextMesh goldTM;
    public TextMesh costTM;
    private ShopUpgradeNode[] nodes;
    private ArrowControl ac;

    // Use this for initialization
    void Start() {
        // Takes the first ArrowControl found in the scene; Start fails with an index error if
        // there is none.
        ac = FindSceneObjectsOfType(typeof(ArrowControl))[0] as ArrowControl;
        switch (name) {
            case "Control":
                currentLevel = Global.player.upgradeControlLevel;
                break;
            case "Spin":
                currentLevel = Global.player.upgradeSpinningLevel;
                break;
            default:
                currentLevel = 0;
                break;
        }
        // Cost grows by 500 per level: level 0 costs 1000 for the next step, level 3 costs 2500.
        nextUpgradeCost = (currentLevel + 1) * 500 + 500;
        nodes = new ShopUpgradeNode[nodeNum];
        for (int i = 0; i < nodeNum; i++) {
            ShopUpgradeNode node = Instantiate(nodeTemplate) as ShopUpgradeNode;
            node.transform.parent = transform;
            // Markers are spaced totalSpace/nodeNum apart starting at padding, e.g. totalSpace 10
            // with 5 nodes puts them at padding+0, +2, +4, +6, +8.
            node.transform.localPosition = new Vector3(padding + totalSpace * i / nodeNum, 0f, 0f);
            node.name = "Upgrade " + i;
            node.PaintNode(currentLevel > i);
            nodes[i] = node;
        }

        goldTM.text = Global.player.moneys + string.Empty;
    }

    // Update is called once per frame
    void Update() {

    }

    public bool CanUpgrade() {
        if (currentLevel >= nodeNum) return false;

        if (Global.player.CanPay(nextUpgradeCost)) {
            return true;
        }
        return false;
    }

    public void Upgrade() {
        // Guard keeps currentLevel inside the nodes array before it is used as an index.
        if (currentLevel >= nodeNum) return;

        if (Global.player.Pay(nextUpgradeCost)) {
            // Post-increment paints the marker at the old level, then the level and cost move on.
            nodes[currentLevel++].PaintNode(true);
            nextUpgradeCost = (currentLevel + 1) * 500 + 500;
            switch (name) {
                case "Control":
                    Global.player.upgradeControlLevel = currentLevel;
                    break;
                case "Spin":
                    Global.player.upgradeSpinningLevel = currentLevel;
                    break;
                default:
                    break;
            }
            RefreshPrice();
            UpdateMoneys();
        }
    }

    public void Refresh() {
        switch (name) {
            case "Control":
                currentLevel = Global.player.upgradeControlLevel;
                break;
            case "Spin":
                currentLevel = Global.player.upgradeSpinningLevel;
                break;
            default:
                break;
        }
        ShopUpgradeNode[] tempnodes = transform.GetComponentsInChildren<ShopUpgradeNode>();
        for (int i = 0; i < currentLevel; i++) {
            tempnodes[i].PaintNode(true);
        }
    }

    void OnMouseDown() {
        descControl.NewDesc(this);
        RefreshPrice();
        ac.Disable();
    }

    public void UpdateMoneys() {
        goldTM.text = Global.player.moneys + string.Empty;
    }

    private void RefreshPrice() {
        if (currentLevel < 10) {
            costTM.text = "Cost: " + nextUpgradeCost + " G";
            costTM.renderer.enabled = true;
        }
        else {
            costTM.renderer.enabled = false;
        }
    }
}
