using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace DevelopeCommon
{
	public static class DevCommon
	{
		public class DevDebug : DevelopeCommon.DevDebug
		{
		}

		#region Hierarchy
		// 비활성 자식까지 깊이 우선으로 찾는다
		public static Transform FindHierachyTmByNameEquals(this Transform tm, string name)
		{
			if (tm.name == name)
				return tm;

			for (int i = 0; i < tm.childCount; i++)
			{
				Transform found = FindHierachyTmByNameEquals(tm.GetChild(i), name);
				if (found != null)
					return found;
			}
			return null;
		}

		public static Transform FindHierachyTmByNameContains(this Transform tm, string name)
		{
			if (tm.name.Contains(name))
				return tm;

			for (int i = 0; i < tm.childCount; i++)
			{
				Transform found = FindHierachyTmByNameContains(tm.GetChild(i), name);
				if (found != null)
					return found;
			}
			return null;
		}

		public static GameObject GetChild(Transform tm, string path)
		{
			return tm.Find(path).gameObject;
		}

		public static void ChangeAllLayers(GameObject go, int layer)
		{
			go.layer = layer;

			Transform tm = go.transform;
			for (int i = 0; i < tm.childCount; i++)
			{
				ChangeAllLayers(tm.GetChild(i).gameObject, layer);
			}
		}

		public static void X(this Transform tm, float x)
		{
			Vector3 pos = tm.position;
			pos.x = x;
			tm.position = pos;
		}
		#endregion

		#region Bone
		public static Transform GetBoneTransform(this Transform tm, BONE_TYPE bone_type)
		{
			if (bone_type == BONE_TYPE.NONE)
				return tm;

			return tm.FindHierachyTmByNameEquals(bone_type.ToString());
		}

		public static Transform GetHeadTransform(this Transform tm)
		{
			return tm.GetBoneTransform(BONE_TYPE.HEAD);
		}

		public static Transform GetPelvisTransform(this Transform tm)
		{
			return tm.GetBoneTransform(BONE_TYPE.PELVIS);
		}

		// 바이패드 루트는 골반의 부모
		public static Transform GetBipRootTransform(this Transform tm)
		{
			Transform pelvis = tm.GetPelvisTransform();
			return pelvis == null ? null : pelvis.parent;
		}
		#endregion

		#region Instantiate
		public static T InstantiateFromMemory<T>(T original, string name, Vector3 local_pos, Quaternion local_rot, Transform parent) where T : Component
		{
			GameObject go = Object.Instantiate(original.gameObject, parent, false);
			go.name = name;
			go.SetActive(true); // 템플릿은 숨겨 두고 복제본을 보인다
			go.transform.localPosition = local_pos;
			go.transform.localRotation = local_rot;
			return go.GetComponent<T>();
		}

		// Resources 대신: 그 이름의 빈 오브젝트에 컴포넌트를 붙인다
		public static T InstantiateFromResource<T>(string path, string name, Vector3 local_pos, Quaternion local_rot, Transform parent) where T : Component
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent, false);
			go.transform.localPosition = local_pos;
			go.transform.localRotation = local_rot;
			return go.AddComponent<T>();
		}
		#endregion

		#region Render
		public static void ResetSahder(GameObject go)
		{
			Renderer[] renderers = go.GetComponentsInChildren<Renderer>(true);
			for (int i = 0; i < renderers.Length; i++)
			{
				Material[] materials = renderers[i].materials;
				for (int j = 0; j < materials.Length; j++)
				{
					if (materials[j] != null && materials[j].shader != null)
						materials[j].shader = Shader.Find(materials[j].shader.name);
				}
			}
		}
		#endregion

		#region NGUI
		public static void TweenPlay(this Transform tm, bool is_reset = false)
		{
			UITweener[] tweens = tm.GetComponentsInChildren<UITweener>(true);
			for (int i = 0; i < tweens.Length; i++)
			{
				if (is_reset)
					tweens[i].ResetToBeginning();
				tweens[i].PlayForward();
			}
		}

		public static void TweenStop(this Transform tm)
		{
			UITweener[] tweens = tm.GetComponentsInChildren<UITweener>(true);
			for (int i = 0; i < tweens.Length; i++)
			{
				tweens[i].enabled = false;
			}
		}

		public static void ChangeNguiButtonSprite(UIButton btn, string sprite_name)
		{
			btn.hoverSprite = sprite_name;
			btn.pressedSprite = sprite_name;
			btn.disabledSprite = sprite_name;
			btn.normalSprite = sprite_name;
		}
		#endregion

		#region String
		public static string RemoveSpace(string str)
		{
			StringBuilder sb = new StringBuilder(str.Length);
			for (int i = 0; i < str.Length; i++)
			{
				if (!char.IsWhiteSpace(str[i]))
					sb.Append(str[i]);
			}
			return sb.ToString();
		}

		// 문자열 안의 숫자만 모아서 정수로
		public static int ParseDigit(this string str)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < str.Length; i++)
			{
				if (char.IsDigit(str[i]))
					sb.Append(str[i]);
			}
			return int.Parse(sb.ToString());
		}

		public static string GetIndexString(int index)
		{
			return index.ToString("00");
		}

		public static string EncryptString(string key, string plain_text)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = Encoding.UTF8.GetBytes(key);
				byte[] plain = Encoding.UTF8.GetBytes(plain_text);
				byte[] encrypted = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
				// a fresh IV each time, stored before the cipher text
				return System.Convert.ToBase64String(aes.IV.Concat(encrypted).ToArray());
			}
		}

		public static string DecryptString(string key, string encrypted_text)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = Encoding.UTF8.GetBytes(key);
				byte[] encrypted = System.Convert.FromBase64String(encrypted_text);
				aes.IV = encrypted.Take(aes.BlockSize / 8).ToArray();
				byte[] decrypted = aes.CreateDecryptor().TransformFinalBlock(encrypted, aes.IV.Length, encrypted.Length - aes.IV.Length);
				return Encoding.UTF8.GetString(decrypted);
			}
		}
		#endregion

		#region Math
		public static Vector3 GetParabola(Vector3 start_pos, Vector3 velocity, float time, float gravity)
		{
			return start_pos + velocity * time + Vector3.down * (0.5f * gravity * time * time);
		}

		// 베지어 곡선 위의 점 (t : 0 ~ 1)
		public static Vector3 PointInCurve(Vector3[] points, float t)
		{
			Vector3[] tmp = (Vector3[])points.Clone();
			for (int n = tmp.Length - 1; n > 0; n--)
			{
				for (int i = 0; i < n; i++)
				{
					tmp[i] = Vector3.Lerp(tmp[i], tmp[i + 1], t);
				}
			}
			return tmp[0];
		}
		#endregion

		public static bool IsMobile()
		{
			return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
		}
	}
}
