/*
 * Parses and builds comma-separated device messages of the form "*TYPE,ID,STATUS,field,..." and
 * frames them between start and end bytes. One constructor assembles a message from its parts; the
 * other parses received text. Both record the receive time, and on bad input they leave IsValid
 * false and return early. Setters change the stored parts without touching Sentence. FramedBytes
 * and AsciiText rebuild Sentence before use, while ToString returns it as last set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace AliasEditor
{
	internal class DeviceMessageEventArgs : EventArgs
	{
		public const int MaxLength = 255;
		/// <summary>
		/// Framing bytes placed before and after the sentence text in FramedBytes.
		/// </summary>
		public const byte StartByte = 2;
		public const byte EndByte = 3;
		protected DateTime ReceivedTime;
		protected bool ParsedOk;
		public string Sentence = string.Empty;
		private string mtcsentCode = string.Empty;
		private string mtid = string.Empty;
		private string attribute1 = string.Empty;
		private List<string> measurements = new List<string>();
		/// <summary>
		/// Type codes accepted by both constructors, compared ignoring case.
		/// </summary>
		private readonly List<string> validtypes = new List<string>{
			"TR",
			"CO",
			"AM"
		};

		public DeviceMessageEventArgs(string messageType, string deviceId, string status, List<string> fields)
		{
			ReceivedTime = DateTime.Now;
			if (messageType == string.Empty || deviceId == string.Empty || (status == string.Empty || !validtypes.Contains(messageType, StringComparer.OrdinalIgnoreCase)))
			{
				ParsedOk = false;
				return;
			}
			mtcsentCode = messageType.Trim();
			mtid = deviceId.Trim();
			attribute1 = status.Trim();
			// The caller's list is kept by reference, not copied, so later changes to it appear in
			// the next built sentence.
			measurements = fields;
			BuildSentence();
			ParsedOk = true;
		}

		public DeviceMessageEventArgs(string sentence)
		{
			ReceivedTime = DateTime.Now;

			// At most 253 characters, so with the two framing bytes a message fits MaxLength: 253
			// + 2 = 255.
			if (sentence == string.Empty || (sentence[0] != '*' || sentence.Length > 253))
			{
				ParsedOk = false;
				return;
			}

			Sentence = sentence;
			// Splits at every comma outside double quotes, so a quoted field (an NMEA sentence)
			// stays one field.
			var parts = Regex.Split(Sentence, ",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)");

			if (parts.Length < 3)
			{
				ParsedOk = false;
				return;
			}

			// Drops the leading '*'; for "*tr,42,OK" the type is "tr", kept in its received case.
			mtcsentCode = parts[0].Substring(1).Trim();
			if (!validtypes.Contains(mtcsentCode, StringComparer.OrdinalIgnoreCase))
			{
				ParsedOk = false;
				return;
			}
			mtid = parts[1].Trim();
			attribute1 = parts[2].Trim();
			for (var i = 3; i < parts.Length; i++)
			{
				measurements.Add(parts[i]);
			}
			ParsedOk = true;
		}

		public string AsciiText
		{
			get
			{
				return System.Text.Encoding.ASCII.GetString(FramedBytes);
			}
		}

		public byte[] FramedBytes
		{
			get
			{
				BuildSentence();
				var framed = new byte[2 + Sentence.Length];
				framed[0] = StartByte;
				framed[framed.Length - 1] = EndByte;
				System.Text.Encoding.ASCII.GetBytes(Sentence).CopyTo(framed, 1);
				return framed;
			}
		}

		public string MessageType
		{
			get
			{
				return mtcsentCode;
			}
			set
			{
				mtcsentCode = value;
			}
		}

		public string DeviceId
		{
			get
			{
				return mtid;
			}
			set
			{
				mtid = value;
			}
		}

		public string Status
		{
			get
			{
				return attribute1;
			}
			set
			{
				attribute1 = value;
			}
		}

		public List<string> ExtraFields
		{
			get
			{
				return measurements;
			}
			set
			{
				measurements = value;
			}
		}

		public override string ToString()
		{
			return Sentence;
		}

		public DateTime Timestamp
		{
			get
			{
				return ReceivedTime;
			}
		}

		/// <summary>
		/// Example: type TR, ID 42, status OK and fields a and b give "*TR,42,OK,a,b"; an empty but
		/// non-null list still adds the comma, giving "*TR,42,OK,".
		/// </summary>
		protected void BuildSentence()
		{
			Sentence = string.Empty;
			Sentence += "*";
			Sentence += mtcsentCode;
			Sentence += ",";
			Sentence += mtid;
			Sentence += ",";
			Sentence += attribute1;
			if (measurements != null)
			{
				Sentence += ",";
				for (var i = 0; i < measurements.Count; i++)
				{
					Sentence += measurements[i];
					if (i != measurements.Count - 1)
					{
						Sentence += ",";
					}
				}
			}
		}

		public bool IsValid
		{
			get
			{
				return ParsedOk;
			}
		}
	}
}
