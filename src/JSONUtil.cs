using System.Globalization;
using System.Text;

/// <summary>
/// Small helpers on JSONObject trees: a key lookup and the decoding of a raw JSON string value.
/// </summary>
public class JSONUtil {

	/// <summary>
	/// The value under key when obj is an object node; null for any other node or a missing key.
	/// </summary>
	public static JSONObject getObjectFromKey(JSONObject obj, string key) {
		if (obj == null || obj.type != JSONObject.Type.OBJECT) {
			return null;
		}
		int i = obj.keys.IndexOf(key);
		if (i < 0) {
			return null;
		}
		return obj.list[i] as JSONObject;
	}

	/// <summary>
	/// Turns the escapes of a JSON string (\" \\ \/ \b \f \n \r \t \uXXXX) into their characters.
	/// An unknown or cut-off escape is kept as written.
	/// </summary>
	public static string DecodeJsonString(string s) {
		if (s == null || s.IndexOf('\\') < 0) {
			return s;
		}
		StringBuilder sb = new StringBuilder(s.Length);
		for (int i = 0; i < s.Length; i++) {
			char c = s[i];
			if (c != '\\' || i + 1 >= s.Length) {
				sb.Append(c);
				continue;
			}
			char e = s[++i];
			switch (e) {
				case '"':
					sb.Append('"');
					break;
				case '\\':
					sb.Append('\\');
					break;
				case '/':
					sb.Append('/');
					break;
				case 'b':
					sb.Append('\b');
					break;
				case 'f':
					sb.Append('\f');
					break;
				case 'n':
					sb.Append('\n');
					break;
				case 'r':
					sb.Append('\r');
					break;
				case 't':
					sb.Append('\t');
					break;
				case 'u':
					int code;
					if (i + 4 < s.Length && int.TryParse(s.Substring(i + 1, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code)) {
						sb.Append((char)code);
						i += 4;
					} else {
						sb.Append("\\u");
					}
					break;
				default:
					sb.Append('\\').Append(e);
					break;
			}
		}
		return sb.ToString();
	}
}
