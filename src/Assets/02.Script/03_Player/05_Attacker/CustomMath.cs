public static class CustomMath
{
    public static bool AisBiggerThanB(this float a, float b)
    {
        return a > b;
    }

    public static int BoolToInt(bool _bool)
    {
        if (_bool)
        {
            return 1;
        }
        return 0;
    }

    // value + add, going round to min after max
    public static int CircularAdd(int min, int max, int add, int value)
    {
        int result = value + add;
        if (result > max)
        {
            result = min + (result - max - 1);
        }
        return result;
    }

    // value - sub, going round to max below min
    public static int CircularSub(int min, int max, int sub, int value)
    {
        int result = value - sub;
        if (result < min)
        {
            result = max - (min - result - 1);
        }
        return result;
    }
}
