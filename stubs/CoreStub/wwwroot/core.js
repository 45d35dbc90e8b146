// Stand-in for the core library's browser script: window.sfExport turns a component's SVG into an
// SVG, PNG or JPEG file, downloads PDFs and prints an element.
(function () {
    'use strict';

    function download(url, fileName) {
        var link = document.createElement('a');
        link.href = url;
        link.download = fileName;
        document.body.appendChild(link);
        link.click();
        document.body.removeChild(link);
    }

    function svgUrl(svg) {
        var markup = new XMLSerializer().serializeToString(svg);
        return 'data:image/svg+xml;base64,' + window.btoa(unescape(encodeURIComponent(markup)));
    }

    window.sfExport = {
        // Resolves to the file's data URL, or to '' once the file is downloaded.
        exportToImage: function (type, fileName, svgId, allowDownload, isBase64, theme) {
            var svg = document.getElementById(svgId);
            var extension = type.toLowerCase();
            var done = function (url) {
                if (allowDownload) {
                    download(url, fileName + '.' + extension);
                    return '';
                }
                return url;
            };
            if (extension === 'svg') {
                return Promise.resolve(done(svgUrl(svg)));
            }
            return new Promise(function (resolve, reject) {
                var bounds = svg.getBoundingClientRect();
                var image = new Image();
                image.onload = function () {
                    var canvas = document.createElement('canvas');
                    canvas.width = Math.ceil(bounds.width);
                    canvas.height = Math.ceil(bounds.height);
                    var context = canvas.getContext('2d');
                    if (extension === 'jpeg') {
                        // JPEG has no transparency.
                        context.fillStyle = '#ffffff';
                        context.fillRect(0, 0, canvas.width, canvas.height);
                    }
                    context.drawImage(image, 0, 0, canvas.width, canvas.height);
                    resolve(done(canvas.toDataURL('image/' + extension)));
                };
                image.onerror = function () {
                    reject(new Error('The SVG could not be drawn.'));
                };
                image.src = svgUrl(svg);
            });
        },

        downloadPdf: function (base64, fileName) {
            download('data:application/pdf;base64,' + base64, fileName + '.pdf');
        },

        // Opens a print window holding the element's markup, prints it and closes it afterwards.
        print: function (element) {
            var printWindow = window.open('', '_blank');
            printWindow.document.write('<!DOCTYPE html><html><head><title>Print</title></head><body>' + element.outerHTML + '</body></html>');
            printWindow.document.close();
            printWindow.onafterprint = function () {
                printWindow.close();
            };
            printWindow.focus();
            printWindow.print();
        }
    };
})();
