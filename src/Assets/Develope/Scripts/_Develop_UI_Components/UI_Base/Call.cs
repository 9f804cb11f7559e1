namespace DevelopeCommon
{
	public delegate void Call();
}
