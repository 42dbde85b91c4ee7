// Entry index in PassiveUIString/jsonPassivePriorText: the blank slot, as in Passive_UIPassiveNameText_JSON.
public enum Passive_UIPassivePriorText_JSON
{
    Mary
}
