/*
 * Reads the engine's endpoint array into managed Endpoint objects. Each object pairs a name with
 * the raw endpoint handle that Recorder.Record later passes back to the engine.
 */
using System;
using System.Collections.Generic;

namespace AudRecordCLI
{
    public class Endpoints
    {
        /// <summary>
        /// Lists the audio endpoints (mixers) that can be recorded.
        /// </summary>
        public static unsafe List<Endpoint> Get()
        {
            _EndpointArray* array = null;
            Module1.ThrowExceptionIfRequired(Module1.GetAudioEndpoints(&array));
            try
            {
                List<Endpoint> endpoints = new List<Endpoint>();
                // A count of zero gives an empty list.
                for (uint i = 0; i < array->count; i++)
                {
                    Endpoint endpoint = new Endpoint();
                    endpoint.Name = new string(array->names[i]);
                    endpoint.Interface = (IntPtr)array->endpoints[i];
                    endpoints.Add(endpoint);
                }
                return endpoints;
            }
            finally
            {
                // Runs even if building an entry throws part way through the loop.
                Module1.FreeAudioEndpoints(array);
            }
        }
    }
}
