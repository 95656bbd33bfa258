using System.Collections.Generic;
using VelviNex.Client.Contracts;
using VelviNex.Core.Common.Contracts;
using VelviNex.Core.FileReader;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client.JobOrder
{
    /// <summary>
    /// Imports barcode scan files into a new job, whose orders start at sequence 1.
    /// </summary>
    public class BarCodeImportHelper
    {
        private readonly IBarCodeImportProxyContract _barCodeImportProxy;
        private readonly ITextFileReader _textReader;
        private readonly ITextReaderConverter _textConverter;
        private readonly ILogger _logger;

        public BarCodeImportHelper(
            IBarCodeImportProxyContract barCodeImportProxy,
            ITextFileReader textReader,
            ITextReaderConverter textConverter,
            ILogger logger)
        {
            _barCodeImportProxy = barCodeImportProxy;
            _textReader = textReader;
            _textConverter = textConverter;
            _logger = logger;
        }

        /// <summary>
        /// Each file's scans go to the orders after those of the files before it, e.g. files of 5
        /// and 3 scans start at sequences 1 and 6.
        /// </summary>
        public void Import(int jobId, List<string> files)
        {
            var request = new BarCodeImportRequest { JobId = jobId, StartSequence = 1 };
            foreach (var file in files)
            {
                _textReader.FirstRowIsHeader = false;
                _textReader.Read(file, ',');
                var barCodes = _textConverter.ConvertToBarcodeScans(_textReader);

                request.BarcodeFileAsText = string.Join(",", barCodes);
                _barCodeImportProxy.Import(request);
                _logger.Info(string.Format("Import barcode file for job id {0} starting at sequence {1}", jobId, request.StartSequence));

                request.StartSequence = request.StartSequence + barCodes.Count;
            }
        }
    }
}
