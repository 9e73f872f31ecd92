/*
 * Holds the current language, EnglishUK until SetLanguage is called. Every call to SetLanguage
 * raises NewLanguageSetEvent, even when the language does not change.
 */
using System;
using RalsaZa.Core;

namespace MelbeNor.Language
{
	public class LanguageController : MonoSingleton<LanguageController>
	{
		public event Action NewLanguageSetEvent;

		private LanguageType m_Language = LanguageType.EnglishUK;

		public LanguageType Language
		{
			get { return m_Language; }
		}

		public void SetLanguage(LanguageType language)
		{
			m_Language = language;

			if (NewLanguageSetEvent != null)
			{
				NewLanguageSetEvent.Invoke();
			}
		}
	}
}
