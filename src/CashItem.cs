/// <summary>
/// Cash shop offers, indexing CashShopController.panes in the order of its ids and of
/// PaneController.num.
/// </summary>
public enum CashItem {
    DISABLE_ADS,
    UNLOCK_TEAMS,
    DOUBLE_PACK
}
