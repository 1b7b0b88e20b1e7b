/*
 * Holds the endpoint and codec lists read once at construction and the single Recorder, and maps
 * combo-box indices onto them. RecordObj stays null until CreateRecorder runs, so Record needs
 * that call first; each CreateRecorder call replaces the previous RecordObj.
 */
using System.Collections.Generic;
using AudRecordCLI;

namespace AudRecordTestCLI {
    class AudRecordData {

        public Recorder RecordObj { get; private set; }

        public List<Endpoint> Mixers { get; private set; }

        public List<Codec> Codecs { get; private set; }

        public AudRecordData() {
            Mixers = Endpoints.Get();
            Codecs = AudRecordCLI.Codecs.Get();
            RecordObj = null;
        }

        public List<CodecConfig> GetCodecConfigs(int index) {
            Codec codec = Codecs[index];
            return codec.Configs;
        }

        public CodecConfig GetCodecConfig(int codecIndex, int configIndex) {
            List<CodecConfig> list = GetCodecConfigs(codecIndex);
            return list[configIndex];
        }

        public Recorder CreateRecorder(CodecConfig config) {
            RecordObj = Recorder.Create(config);
            return RecordObj;
        }

        public void Record(int index) {
            Endpoint mixer = Mixers[index];
            RecordObj.Record(mixer);
        }
    }
}
