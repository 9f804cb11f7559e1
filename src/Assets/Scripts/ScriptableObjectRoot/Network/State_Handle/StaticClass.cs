// 로그인과 서버 연결의 전역 상태
public static class StaticClass
{
	public static string GAME_SERVER_ADDRESS = string.Empty;
	public static bool IS_GAME_SERVER_CONNECTED = false;
	public static bool IS_SERVER_CLIENT_VERSION_SAME = true;
	public static string GCM_REGISTRATION_ID = string.Empty;
	public static string GOOGLE_USER_ID = string.Empty;

	public static void Reset()
	{
		GAME_SERVER_ADDRESS = string.Empty;
		IS_GAME_SERVER_CONNECTED = false;
		IS_SERVER_CLIENT_VERSION_SAME = true;
		GCM_REGISTRATION_ID = string.Empty;
		GOOGLE_USER_ID = string.Empty;
	}
}
