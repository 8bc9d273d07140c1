using UnityEngine;

namespace Com.Jalrovik.Common {
	/// <summary>
	/// Both methods have empty bodies and do nothing.
	/// </summary>
	public class Word {
		/// <summary>
		/// Adds the string to unicode characters.
		/// </summary>
		/// <param name="s">S.</param>
		public void AddStringToUnicodeCharacters(string s){
			
		}
		/// <summary>
		/// Adds the string to chanakya characters.
		/// </summary>
		/// <param name="s">S.</param>
		public void AddStringToChanakyaCharacters(string s){
			
		}
	}


}
