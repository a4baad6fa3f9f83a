/*
 * Declares OneReturnFunction, a delegate type that takes no arguments and returns object.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO.IsolatedStorage;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Web.Services;
using System.Windows.Forms;

using mshtml;
using Microsoft.Win32;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using NetSpell.SpellChecker;
using NetSpell.SpellChecker.Dictionary;

using SydeLio.Controls;
using SydeLio.Mainsite;
using SydeLio.Subsite;
using SydeLio.Properties;

namespace SydeLio
{
	/// <summary>
	/// The result is untyped, so callers must cast it to the type they expect.
	/// </summary>
	public delegate object OneReturnFunction();
}
