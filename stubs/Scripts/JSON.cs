// Plain replacement of the third-party JSON script, written from its callers (MessageHub, Nukontroller,
// MediaServer, AchievementUtil, LoadingScene, JSONTest); the parsing and writing are System.Text.Json's.
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public class JSON
{
	/// <summary>
	/// Objects become Hashtable, arrays ArrayList, numbers double, plus string, bool and null.
	/// Text that is not JSON gives null (UdpMessage.dataAsJson relies on that).
	/// </summary>
	public static object JsonDecode( string json )
	{
		if( json == null )
			return null;
		try
		{
			using( JsonDocument document = JsonDocument.Parse( json ) )
				return ToObject( document.RootElement );
		}
		catch( Exception e ) when( e is JsonException || e is FormatException )
		{
			return null;
		}
	}

	/// <summary>
	/// Writes IDictionary (Hashtable) as an object, IList (ArrayList) as an array, strings, numbers
	/// (int, float, double), bools and null. Any other value (or a NaN/infinite number) gives null.
	/// </summary>
	public static string JsonEncode( object json )
	{
		try
		{
			using( MemoryStream stream = new MemoryStream() )
			{
				using( Utf8JsonWriter writer = new Utf8JsonWriter( stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping } ) )
					Write( writer, json );
				return Encoding.UTF8.GetString( stream.ToArray() );
			}
		}
		catch( Exception e ) when( e is ArgumentException || e is NotSupportedException || e is InvalidOperationException )
		{
			return null;
		}
	}

	static object ToObject( JsonElement element )
	{
		switch( element.ValueKind )
		{
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach( JsonProperty property in element.EnumerateObject() )
					table[ property.Name ] = ToObject( property.Value );
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach( JsonElement item in element.EnumerateArray() )
					list.Add( ToObject( item ) );
				return list;
			case JsonValueKind.String: return element.GetString();
			case JsonValueKind.Number: return element.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}

	static void Write( Utf8JsonWriter writer, object value )
	{
		if( value == null ) writer.WriteNullValue();
		else if( value is string ) writer.WriteStringValue( (string)value );
		else if( value is bool ) writer.WriteBooleanValue( (bool)value );
		else if( value is int ) writer.WriteNumberValue( (int)value );
		else if( value is float ) writer.WriteNumberValue( (float)value );
		else if( value is double ) writer.WriteNumberValue( (double)value );
		else if( value is IDictionary )
		{
			writer.WriteStartObject();
			foreach( DictionaryEntry entry in (IDictionary)value )
			{
				writer.WritePropertyName( entry.Key.ToString() );
				Write( writer, entry.Value );
			}
			writer.WriteEndObject();
		}
		else if( value is IList )
		{
			writer.WriteStartArray();
			foreach( object item in (IList)value )
				Write( writer, item );
			writer.WriteEndArray();
		}
		else throw new NotSupportedException( "JSON cannot encode a " + value.GetType() );
	}
}
