namespace CapaLogica_PELLEREN { }
