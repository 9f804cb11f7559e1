namespace DevelopeCommon
{
	public class DelayParam
	{
	}
}
