/*
 * Checks the XSD and document loaders on text written to temporary files. LoadSchema must rewrite
 * lax wildcards as skip. LoadSchemas takes semicolon-separated paths and must output an imported
 * namespace's schema ahead of the schema that imports it. LoadDoc returns the file's text, and
 * each loader gives SQL null for a null path.
 */
using System.Data.SqlTypes;
using System.IO;
using Xunit;

public class SchemaTests
{
    /// <summary>
    /// The schema root tag is left open at targetNamespace so each test appends its own namespace
    /// value and content.
    /// </summary>
    const string Xs = "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace=";

    /// <summary>
    /// GetTempFileName creates an empty file with a unique name, and WriteAllText then fills it.
    /// </summary>
    static string Write(string text)
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, text);
        return path;
    }

    [Fact]
    public void LoadSchemaMakesLaxSkip()
    {
        string path = Write(Xs + "'urn:a'><xs:element name='e'><xs:complexType><xs:sequence><xs:any processContents='lax'/></xs:sequence></xs:complexType></xs:element></xs:schema>");
        string schema = UserDefinedFunctions.LoadSchema(path).Value;
        Assert.Contains("processContents=\"skip\"", schema);
        Assert.DoesNotContain("lax", schema);
    }

    [Fact]
    public void LoadSchemasPutsTheImportedSchemaFirst()
    {
        string importing = Write(Xs + "'urn:a'><xs:import namespace='urn:b'/><xs:any processContents='lax'/></xs:schema>");
        string unrelated = Write("<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'><xs:element name='c'/></xs:schema>");
        string imported = Write(Xs + "'urn:b'><xs:element name='b'/></xs:schema>");
        // The paths are joined with semicolons, in the order unrelated, imported, importing.
        string schemas = UserDefinedFunctions.LoadSchemas(unrelated + ";" + imported + ";" + importing).Value;
        // The range 0 to the index of urn:a passes only when urn:b is found (IndexOf is not -1)
        // and starts no later than urn:a.
        Assert.InRange(schemas.IndexOf("targetNamespace=\"urn:b\""), 0, schemas.IndexOf("targetNamespace=\"urn:a\""));
        // The schema without a target namespace, tied to no import, must still appear in the
        // output.
        Assert.Contains("name=\"c\"", schemas);
        Assert.DoesNotContain("lax", schemas);
    }

    [Fact]
    public void LoadDocReturnsTheFilesText()
    {
        // The trailing newline must survive, so the text comes back byte for byte.
        Assert.Equal("<doc>text</doc>\n", UserDefinedFunctions.LoadDoc(Write("<doc>text</doc>\n")).Value);
    }

    [Fact]
    public void NullGivesNull()
    {
        Assert.True(UserDefinedFunctions.LoadSchema(SqlString.Null).IsNull);
        Assert.True(UserDefinedFunctions.LoadSchemas(SqlString.Null).IsNull);
        Assert.True(UserDefinedFunctions.LoadDoc(SqlString.Null).IsNull);
    }
}
