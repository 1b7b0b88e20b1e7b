using System;
#pragma warning disable 0649 // the fields are filled in by native code

// The native types that Module1 names, as AudRecord.dll and Windows lay them out.

/// <summary>
/// A codec configuration: its name and the format it records in.  It stays valid after
/// FreeWMACodecConfigs, and is what CreateAudRecordInterface and ChangeCodec take.
/// </summary>
internal unsafe struct _CodecConfiguration
{
	/// <summary>
	/// Fields are in native order. C# lays these structs out sequentially, so reordering them
	/// breaks every read.
	/// </summary>
	public char* name;
	public uint samplesPerSec;
	public ushort channels;
	public ushort bitsPerSample;
}

/// <summary>
/// One codec and its configurations; GetWMACodecConfigs hands out a list of them.
/// </summary>
internal unsafe struct _CodecConfigs
{
	public char* codecName;
	public uint count;
	public _CodecConfiguration* configs;
	/// <summary>
	/// Null ends the list.
	/// </summary>
	public _CodecConfigs* next;
}

/// <summary>
/// The audio endpoints: a name and the endpoint handle that Record takes, for each.
/// </summary>
internal unsafe struct _EndpointArray
{
	public uint count;
	/// <summary>
	/// names and endpoints each hold count entries, index for index.
	/// </summary>
	public char** names;
	public void** endpoints;
}

/// <summary>
/// The engine's recorder.  Its vtable slots, in order: ChangeCodec, AddFileTarget,
/// AddNetworkBroadcastTarget, RemoveTarget, Record, TogglePause, Stop.
/// </summary>
internal unsafe struct IAudRecord
{
	/// <summary>
	/// This is the only field, because the object starts with its vtable pointer, which
	/// Recorder.Method reads.
	/// </summary>
	public IntPtr* vtbl;
}

internal struct HINSTANCE__
{
	public int unused;
}

internal struct _EVENT_DESCRIPTOR
{
	/// <summary>
	/// 16 bytes, with the fields in the order Windows declares them.
	/// </summary>
	public ushort Id;
	public byte Version;
	public byte Channel;
	public byte Level;
	public byte Opcode;
	public ushort Task;
	public ulong Keyword;
}

internal struct _EVENT_DATA_DESCRIPTOR
{
	public ulong Ptr;
	public uint Size;
	public uint Reserved;
}
