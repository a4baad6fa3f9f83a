// Stand-in for the NetSpell spell checker library, which can't be had here (it is not on NuGet):
// the client's files import its namespaces NetSpell.SpellChecker and NetSpell.SpellChecker.Dictionary
// and call nothing in them, so each namespace holds only its main class, without members.
namespace NetSpell.SpellChecker
{
	public class Spelling { }
}

namespace NetSpell.SpellChecker.Dictionary
{
	public class WordDictionary { }
}
