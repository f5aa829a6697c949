using System.Collections;
using System.Linq;
using System.Xml.Linq;

public class XMLParser
{
	// one item per element of the answer, in document order, each indexed by its element's name and giving its text
	public virtual Hashtable[] ParseString( string text )
	{
		return XDocument.Parse( text ).Root.Elements().Select( e => new Hashtable { { e.Name.LocalName, e.Value } } ).ToArray();
	}
}
