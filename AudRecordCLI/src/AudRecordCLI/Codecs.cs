/*
 * Reads the engine's codec list into managed Codec objects. The native list is a chain of
 * _CodecConfigs nodes, and each node holds an array of configurations. Each CodecConfig keeps a
 * pointer into that array, which Recorder casts back when it creates a recorder or changes codec.
 */
using System;
using System.Collections.Generic;

namespace AudRecordCLI
{
    public class Codecs
    {
        /// <summary>
        /// Lists the codecs and their configurations.
        /// </summary>
        public static unsafe List<Codec> Get()
        {
            _CodecConfigs* list = null;
            // If GetWMACodecConfigs fails, the exception is thrown before the try, so
            // FreeWMACodecConfigs is not called.
            Module1.ThrowExceptionIfRequired(Module1.GetWMACodecConfigs(&list));
            try
            {
                List<Codec> codecs = new List<Codec>();
                // A null head ends the loop at once, so an empty native list gives an empty
                // result.
                for (_CodecConfigs* item = list; item != null; item = item->next)
                {
                    Codec codec = new Codec();
                    codec.Name = new string(item->codecName);
                    codec.Configs = new List<CodecConfig>();
                    for (uint i = 0; i < item->count; i++)
                    {
                        CodecConfig config = new CodecConfig();
                        config.Name = new string(item->configs[i].name);
                        // The address of the i-th native element; nothing is copied.
                        config.DescInterface = (IntPtr)(&item->configs[i]);
                        codec.Configs.Add(config);
                    }
                    codecs.Add(codec);
                }
                return codecs;
            }
            finally
            {
                Module1.FreeWMACodecConfigs(list);
            }
        }
    }
}
