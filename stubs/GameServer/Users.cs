// The stand-in servers' accounts, in memory.
using System.Collections.Generic;
using net_common;

class User
{
	// HERO_TYPE values of the game's two heroes
	public const int FIGHTER = 1;
	public const int ASSASSIN = 2;

	public ST_User_Info info;
	public ST_Hero_Info fighter;
	public ST_Hero_Info assassin;
}

class Users
{
	readonly List<User> _list = new List<User>();
	readonly string _new_account_mail;

	public Users(string new_account_mail) => _new_account_mail = new_account_mail;

	public User Find(int user_index) => _list.Find(u => u.info.user_index == user_index);

	public User FindById(string user_id) => string.IsNullOrEmpty(user_id) ? null : _list.Find(u => u.info.user_id == user_id);

	public User FindByGoogleId(string google_id) => string.IsNullOrEmpty(google_id) ? null : _list.Find(u => u.info.gcm_id == google_id);

	// A new account: the next index, a guest id unless the client has one, the new account mail (its heroes come with the login).
	public User Create(ST_User_Info info)
	{
		int user_index = _list.Count + 1;
		info.user_index = user_index;
		if (string.IsNullOrEmpty(info.guest_id)) info.guest_id = "guest_" + user_index;
		info.mail = _new_account_mail;

		var user = new User { info = info };
		_list.Add(user);
		return user;
	}
}
