/*
 * Reads and writes objects of one root type as XML files. One XmlSerializer is built in the
 * constructor and reused for every call. Deserialize returns object, so callers cast to the type
 * given at construction.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace LANLALOR.Utility
{
	/// <summary>
	/// 指定した型のオブジェクトを XML ファイルに保存し、読み込みます（XmlSerializer）。
	/// </summary>
	public class LanlalorSerializer
	{
		private XmlSerializer _serializer;

		public LanlalorSerializer(Type type)
		{
			_serializer = new XmlSerializer(type);
		}

		/// <summary>
		/// オブジェクトをファイルに書き込みます。ファイルは上書きされます。
		/// </summary>
		public void Serialize(string filePath, object graph)
		{
			// FileMode.Create truncates an existing file before writing.
			using(FileStream stream = new FileStream(filePath, FileMode.Create))
			{
				_serializer.Serialize(stream, graph);
			}
		}

		/// <summary>
		/// ファイルからオブジェクトを読み込みます。
		/// </summary>
		public object Deserialize(string filePath)
		{
			// The file is opened read-only and closed even when deserializing throws.
			using(FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
			{
				return _serializer.Deserialize(stream);
			}
		}
	}
}
