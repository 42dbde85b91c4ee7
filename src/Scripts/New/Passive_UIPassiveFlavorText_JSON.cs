// Entry index in PassiveUIString/jsonPassiveFlavorText: the blank slot, as in Passive_UIPassiveNameText_JSON.
public enum Passive_UIPassiveFlavorText_JSON
{
    Mary
}
