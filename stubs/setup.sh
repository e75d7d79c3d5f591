# Shared by build.sh, start.sh and .ci/run (sourced, not run): the Debian packages, a display
# and the PDF printer that stands in for a real one.

DS10_PACKAGES="mono-complete xvfb xdotool imagemagick gcc make libcairo2-dev cups printer-driver-cups-pdf poppler-utils python3"

# Installs the Debian packages that are missing.
ds10_packages() {
    local missing="" p
    for p in $DS10_PACKAGES; do
        dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
    done
    [ -z "$missing" ] && return 0
    local sudo=""
    [ "$(id -u)" = 0 ] || sudo="sudo"
    $sudo apt-get update -q
    DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y -q $missing
}

# Starts Xvfb on :99 when no display is set.
ds10_display() {
    [ -n "${DISPLAY:-}" ] && return 0
    export DISPLAY=:99
    xdotool getdisplaygeometry >/dev/null 2>&1 || { Xvfb :99 -screen 0 1280x1024x24 >/dev/null 2>&1 & sleep 2; }
}

# Starts cupsd and, when no printer is set up, adds the PDF printer (pages land in ~/PDF) as the
# default.
ds10_printer() {
    local sudo=""
    [ "$(id -u)" = 0 ] || sudo="sudo"
    lpstat -r 2>/dev/null | grep -q "is running" || { $sudo cupsd; sleep 1; }
    if ! lpstat -d 2>/dev/null | grep -q "destination:"; then
        $sudo lpadmin -p PDF -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd -E
        $sudo lpoptions -d PDF >/dev/null
    fi
}
