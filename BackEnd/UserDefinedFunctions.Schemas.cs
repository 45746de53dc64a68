/*
 * SQL CLR functions that read XML files from the server's file paths and return their text, giving
 * null for a null path. LoadSchema and LoadSchemas parse each schema, set every
 * processContents='lax' attribute to 'skip', and return the root element's outer XML. LoadSchemas
 * also records each schema's imported and target namespaces and sorts the list by import depth
 * before joining the texts. LoadDoc returns a file's contents unparsed.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Microsoft.SqlServer.Server;
using System.Xml;
using System.IO;
using System.Text;
using System.Collections;

public partial class UserDefinedFunctions
{	
	/// <summary>
	/// Per-file record for LoadSchemas; Namespace is null when the root has no targetNamespace.
	/// </summary>
	private class schemaInfo
	{
		public XmlDocument xdoc;
		public string Namespace;
		public ArrayList needs;
	}

	class schemaCompare: IComparer
	{
		public ArrayList schemas;
		Hashtable depths = new Hashtable();

		// the longest chain of imports below a schema among the schemas; an import that comes round again counts 0
		int Depth(schemaInfo s)
		{
			if (depths.Contains(s)) return (int)depths[s];
			// The 0 stored before recursing is what a cycle finds; the final value then replaces
			// it, and later calls reuse it.
			depths[s] = 0;
			int depth = 0;
			foreach (schemaInfo other in schemas)
			{
				if (s.needs.Contains(other.Namespace)) depth = Math.Max(depth, Depth(other) + 1);
			}
			depths[s] = depth;
			return depth;
		}

		int IComparer.Compare( object x, object y )
		{
			schemaInfo sx = (schemaInfo)x;
			schemaInfo sy = (schemaInfo)y;
			// Ascending depth: if A imports B and B imports C, depths are C=0, B=1, A=2, so the
			// order is C, B, A.
			return Depth(sx).CompareTo(Depth(sy));
		}

	}
	

	private static void ReplaceLax(XmlDocument xdoc)
	{
		// Matches any element with that attribute, at any depth.
		XmlNodeList nodes = xdoc.SelectNodes("//*[@processContents='lax']");
		for( int i=0 ; i<nodes.Count ; i++ )
		{
			XmlAttribute processContents = nodes[i].Attributes["processContents"];
			processContents.Value = "skip";
		}
	}
	
	[Microsoft.SqlServer.Server.SqlFunction]
	public static SqlString LoadSchema(SqlString path)
	{
		if (!path.IsNull)
		{
			// open the file
			using (XmlTextReader reader = new XmlTextReader(path.Value))
			{
				// With no resolver, external DTDs and entities are not fetched while loading.
				reader.XmlResolver = null;
				XmlDocument xdoc = new XmlDocument();
				xdoc.Load(reader);
				ReplaceLax(xdoc);
				return xdoc.DocumentElement.OuterXml;	
			}
		}
		else return null;		
	}
	[Microsoft.SqlServer.Server.SqlFunction]
	public static SqlString LoadSchemas(SqlString path)
	{
		if (!path.IsNull)
		{	
			// Each piece is loaded as a separate file path.
			string[] files = path.Value.Split(';');
			ArrayList schemas = new ArrayList();
			foreach (string afile in files)
			{
				schemaInfo info = new schemaInfo();
				
				info.needs = new ArrayList();
				info.xdoc = new XmlDocument();
				info.xdoc.XmlResolver = null;
				
				info.xdoc.Load(afile);
						
				XmlNamespaceManager nsmgr = new XmlNamespaceManager(info.xdoc.NameTable);
				nsmgr.AddNamespace("xs","http://www.w3.org/2001/XMLSchema");
				XmlNodeList imports  = info.xdoc.SelectNodes("//xs:import/@namespace",nsmgr);
				for (int i=0;i<imports.Count;i++)
				{
					info.needs.Add(imports[i].Value);
				}
				info.Namespace = info.xdoc.SelectSingleNode("/*/@targetNamespace")?.Value;
				ReplaceLax(info.xdoc);
				schemas.Add(info);
			}
			// The comparer keeps its depth cache for this one sort.
			schemaCompare comp = new schemaCompare { schemas = schemas };
			schemas.Sort(comp);
			StringBuilder sb = new StringBuilder();
			foreach (schemaInfo info in schemas)
			{
				sb.Append(info.xdoc.DocumentElement.OuterXml);
			}
			return sb.ToString();
		}
		else return null;		
	}
	[Microsoft.SqlServer.Server.SqlFunction]
	public static SqlString LoadDoc(SqlString path)
	{
		if (path.IsNull) return SqlString.Null;
		// open the file
		using (FileStream fs = new FileStream(path.Value, FileMode.Open, FileAccess.Read))
		{
			using (StreamReader objReader = new StreamReader(fs))
			{
				// return its contents
				return objReader.ReadToEnd();
			}
		}	
	}
}
