/*
 * Types a Text component's string out one character every 0.05 seconds from a coroutine.
 * PlayTextAni restarts the coroutine by name, and KillAni stops it, leaving whatever text is shown
 * at that moment. One color tag is stripped before counting, then wrapped again around the visible
 * part in each frame, so the partial string stays valid rich text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


	public class UITextAni : MonoBehaviour
	{
		private Text m_txAni;

		private bool m_bInited = false;
	
		void Awake ()
		{
			CheckInit ();
		}

		private void CheckInit()
		{
			if (m_bInited)
				return;
			m_bInited = true;
			m_txAni = transform.GetComponent<Text> ();
		}

		private string m_sTextAni = string.Empty;



		public void PlayTextAni(string sText)
		{
			CheckInit ();

			// Empty text or a disabled component returns early, so the current text and any
			// running animation are left as they are.
			if (sText.Length == 0)
				return;
			if (!this.enabled) {
				return;
			}

			m_sTextAni = sText;
			StopCoroutine ("IEPlayTextAni");
			StartCoroutine ("IEPlayTextAni");
		}


		public void KillAni()
		{
			StopCoroutine ("IEPlayTextAni");
		}

		IEnumerator IEPlayTextAni()
		{

			if (m_sTextAni.Length == 0)
				yield break;
			string sColorTextStart = string.Empty;
			string sColorTextEnd = "</color>";

			int m_nColorIndexStart = -1;
			int m_nColorIndexEnd = -1;

			string sNewStr = string.Empty;

			if (m_sTextAni.Contains ("<color") && m_sTextAni.Contains (sColorTextEnd)) {

				m_nColorIndexStart = m_sTextAni.IndexOf ("<color");
				// The first ">" in the string ends the opening tag, and m_nColorIndexEnd is the
				// closing tag's position in the stripped text. For example,
				// "ab<color=red>cd</color>e" gives start 2, tag length 11, nTemp 15 and end 4,
				// with stripped text "abcde".
				int m_nColorIndexDiff = m_sTextAni.IndexOf (">") + 1;
				int nDiff = m_nColorIndexDiff - m_nColorIndexStart;//scolor长度
				sColorTextStart = m_sTextAni.Substring (m_nColorIndexStart, nDiff);

				int nTemp = m_sTextAni.IndexOf (sColorTextEnd);//>= 0

				sNewStr = m_sTextAni.Substring (0, m_nColorIndexStart) + m_sTextAni.Substring (m_nColorIndexDiff, nTemp - m_nColorIndexDiff) + m_sTextAni.Substring (nTemp + sColorTextEnd.Length);
				m_nColorIndexEnd = nTemp - nDiff;
			} else {
				sNewStr = m_sTextAni;
			}

			string sTemp = string.Empty;

			for (int i = 1; i <= sNewStr.Length; i++) {

				if (m_nColorIndexStart == -1 && m_nColorIndexEnd == -1) {
					sTemp = sNewStr.Substring (0, i);
				} else if (i <= m_nColorIndexStart) {
					sTemp = sNewStr.Substring (0, i);
				} else if (i > m_nColorIndexStart && i <= m_nColorIndexEnd) {
					// While i is inside the colored range, only the typed part sits between the
					// tags; at i=3 the example shows "ab<color=red>c</color>".
					sTemp = sNewStr.Substring (0, m_nColorIndexStart) + sColorTextStart + sNewStr.Substring (m_nColorIndexStart, i - m_nColorIndexStart) + sColorTextEnd;
				} else if (i > m_nColorIndexEnd) {
					sTemp = sNewStr.Substring (0, m_nColorIndexStart) + sColorTextStart + sNewStr.Substring (m_nColorIndexStart, m_nColorIndexEnd - m_nColorIndexStart) + sColorTextEnd + sNewStr.Substring (m_nColorIndexEnd, i - m_nColorIndexEnd);
				}

				// Frames ending in a backslash or in backslash-n are skipped so an escape sequence
				// never appears half-typed, and the final frame is always shown.
				if ((!sTemp.EndsWith ("\\") && !sTemp.EndsWith ("\\n")) || i == sNewStr.Length) {
					m_txAni.text = sTemp;
					yield return new WaitForSeconds (0.05F);
				}

			}
		}

	}
