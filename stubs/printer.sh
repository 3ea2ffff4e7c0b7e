#!/bin/bash
# Stand-in for a printer: CUPS with cups-pdf as the default queue PDF, writing each job as a PDF into ~/PDF.
set -e
dpkg -s printer-driver-cups-pdf >/dev/null 2>&1 || { apt-get update; apt-get install -y --no-install-recommends printer-driver-cups-pdf; }
pgrep -x cupsd >/dev/null || cupsd
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
