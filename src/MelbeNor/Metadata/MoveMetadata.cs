using System.Collections.Generic;
using MelbeNor.Language;

namespace MelbeNor.Metadata
{
	/// <summary>
	/// One move: its store id (empty when free) and its name in each language.
	/// </summary>
	public class MoveMetadata
	{
		public string AndroidIAPID;
		public Dictionary<LanguageType, string> Names = new Dictionary<LanguageType, string>();
	}
}
