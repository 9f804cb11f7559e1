public class CalcContant
{
    public const float Figheter_Class_Constant = 1f;
}
