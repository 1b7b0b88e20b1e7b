internal partial class Module1
{
	/// <summary>
	/// The text of an HRESULT: the engine's own codes from AudRecord.dll's string table,
	/// the system's from FormatMessageW.
	/// </summary>
	internal unsafe static string FindErrorString(int hr)
	{
		const int FACILITY_ITF = 4;
		// Bits 16 to 28 hold the facility. 0x80040202 gives 4, so its text is string 0x0202 of
		// AudRecord.dll. 0x80070003 gives 7 and goes to FormatMessageW.
		if (((hr >> 16) & 0x1FFF) == FACILITY_ITF)
		{
			HINSTANCE__* module;
			fixed (char* name = "AudRecord.dll")
			{
				module = LoadLibraryW(name);
			}
			if (module != null)
			{
				char* text = stackalloc char[512];
				int length = LoadStringW(module, (uint)(hr & 0xFFFF), text, 512);
				// LoadStringW has copied the text into the buffer, so the module can be freed
				// first. A length of 0 falls through to the system text.
				FreeLibrary(module);
				if (length > 0)
				{
					return new string(text, 0, length);
				}
			}
		}
		// FORMAT_MESSAGE_ALLOCATE_BUFFER | FORMAT_MESSAGE_IGNORE_INSERTS | FORMAT_MESSAGE_FROM_SYSTEM
		char* message = null;
		// With ALLOCATE_BUFFER the system stores its buffer's address in message, hence &message.
		// TrimEnd drops the line break that system texts end with.
		uint count = FormatMessageW(0x1300, null, (uint)hr, 0, (char*)&message, 0, null);
		if (count > 0)
		{
			string result = new string(message, 0, (int)count).TrimEnd();
			LocalFree(message);
			return result;
		}
		return string.Format("Unknown error 0x{0:X8}", hr);
	}
}
