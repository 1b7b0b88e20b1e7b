using System;

namespace AudRecordCLI
{
    /// <summary>
    /// What Recorder.TogglePause leaves the recording in.
    /// </summary>
    public enum AudPausedState
    {
        kAudPausedRecording,
        kAudPausedPaused
    }

    /// <summary>
    /// Records a mixer into file and network targets, through the engine's IAudRecord.
    /// </summary>
    public unsafe class Recorder
    {
        IAudRecord* recorder;

        Recorder(IAudRecord* recorder)
        {
            this.recorder = recorder;
        }

        /// <summary>
        /// Creates a recorder that records in the given codec configuration.
        /// </summary>
        public static Recorder Create(CodecConfig config)
        {
            IAudRecord* recorder = null;
            // On failure this throws, and no Recorder is made.
            Module1.ThrowExceptionIfRequired(Module1.CreateAudRecordInterface(Configuration(config), &recorder));
            return new Recorder(recorder);
        }

        static _CodecConfiguration* Configuration(CodecConfig config)
        {
            // DescInterface holds the address that Codecs.Get stored.
            return (_CodecConfiguration*)(IntPtr)config.DescInterface;
        }

        // The IAudRecord method in the given vtable slot; it is called through a local
        // function pointer, which Mono handles where a function pointer field crashes it.
        IntPtr Method(int slot)
        {
            return this.recorder->vtbl[slot];
        }

        /// <summary>
        /// Records in another codec configuration from the next recording on.
        /// </summary>
        public void ChangeCodec(CodecConfig config)
        {
            // Slot numbers follow the vtable order listed on IAudRecord. A wrong slot calls
            // another method with these arguments.
            var changeCodec = (delegate* unmanaged[Cdecl]<IAudRecord*, _CodecConfiguration*, int>)Method(0);
            Module1.ThrowExceptionIfRequired(changeCodec(this.recorder, Configuration(config)));
        }

        /// <summary>
        /// Adds a file target; returns its id.
        /// </summary>
        public IntPtr AddFileTarget(string path)
        {
            void* id = null;
            var addFileTarget = (delegate* unmanaged[Cdecl]<IAudRecord*, char*, void**, int>)Method(1);
            // fixed pins the string and gives a NUL-terminated pointer. A null path gives a null
            // pointer.
            fixed (char* text = path)
            {
                Module1.ThrowExceptionIfRequired(addFileTarget(this.recorder, text, &id));
            }
            return (IntPtr)id;
        }

        /// <summary>
        /// Adds a network broadcast target on the port (0: one the engine picks, given back in port)
        /// for up to maxClients clients (0: no limit); returns its id.  With archive the broadcast also
        /// goes to archiveFilePath, or to a file the engine names when that is null, given back there.
        /// </summary>
        public IntPtr AddNetworkBroadcastTarget(ref uint port, uint maxClients, bool archive, ref string archiveFilePath)
        {
            void* id = null;
            char* actualPath = null;
            // The engine reads the requested port from actualPort and writes back the one it uses.
            // port and archiveFilePath change only on success, because a failure throws first.
            uint actualPort = port;
            var addNetworkBroadcastTarget =
                (delegate* unmanaged[Cdecl]<IAudRecord*, uint*, uint, int, char*, char**, void**, int>)Method(2);
            // A null archiveFilePath reaches the engine as a null pointer, which asks it to name
            // the file.
            fixed (char* path = archiveFilePath)
            {
                Module1.ThrowExceptionIfRequired(addNetworkBroadcastTarget(this.recorder, &actualPort, maxClients,
                    archive ? 1 : 0, path, &actualPath, &id));
            }
            port = actualPort;
            // The engine allocates the path it gives back, so it is copied and then freed with
            // CoTaskMemFree. A null path leaves archiveFilePath as it was passed.
            if (actualPath != null)
            {
                archiveFilePath = new string(actualPath);
                Module1.CoTaskMemFree(actualPath);
            }
            return (IntPtr)id;
        }

        /// <summary>
        /// Takes a target out of the recorder; a file target is finished.
        /// </summary>
        public void RemoveTarget(IntPtr id)
        {
            var removeTarget = (delegate* unmanaged[Cdecl]<IAudRecord*, void*, int>)Method(3);
            Module1.ThrowExceptionIfRequired(removeTarget(this.recorder, (void*)id));
        }

        /// <summary>
        /// Starts recording the mixer into every target.
        /// </summary>
        public void Record(Endpoint mixer)
        {
            var record = (delegate* unmanaged[Cdecl]<IAudRecord*, void*, int>)Method(4);
            Module1.ThrowExceptionIfRequired(record(this.recorder, (void*)(IntPtr)mixer.Interface));
        }

        /// <summary>
        /// Pauses a recording, or resumes a paused one; returns the new state.
        /// </summary>
        public AudPausedState TogglePause()
        {
            int state = 0;
            var togglePause = (delegate* unmanaged[Cdecl]<IAudRecord*, int*, int>)Method(5);
            Module1.ThrowExceptionIfRequired(togglePause(this.recorder, &state));
            // By the enum's default numbering, 0 is kAudPausedRecording and 1 is kAudPausedPaused.
            return (AudPausedState)state;
        }

        /// <summary>
        /// Ends the recording and finishes the targets.
        /// </summary>
        public void Stop()
        {
            var stop = (delegate* unmanaged[Cdecl]<IAudRecord*, int>)Method(6);
            Module1.ThrowExceptionIfRequired(stop(this.recorder));
        }
    }
}
