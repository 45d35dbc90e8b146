// The TreeMap's browser script: measures the host element and sends its pointer, keyboard and
// resize events to the component; sets and restores the attributes of highlighted and selected
// elements; places template tooltips and label templates.
(function () {
    'use strict';
    var instances = {};
    // Selected elements keep their selection look while the pointer highlights and leaves them.
    var selected = {};

    function isItem(id) {
        return !!id && id.indexOf('_Item_Index_') > -1;
    }

    // An item id names the item ({ID}_Level_Index_l_Item_Index_i); its shape is the _RectPath.
    function shapeOf(id) {
        return document.getElementById(id + '_RectPath') || document.getElementById(id);
    }

    function cssSize(value) {
        return value && /^\d+(\.\d+)?$/.test(value) ? value + 'px' : value;
    }

    function measure(element, height, width) {
        if (width) {
            element.style.width = cssSize(width);
        }
        if (height) {
            element.style.height = cssSize(height);
        }
        return {
            width: element.clientWidth || element.parentElement && element.parentElement.clientWidth || 0,
            height: element.clientHeight,
            isIE: /MSIE|Trident/.test(window.navigator.userAgent)
        };
    }

    function targetText(target) {
        return target && (target.localName === 'text' || target.localName === 'tspan') ? target.textContent : '';
    }

    // The tooltip types for a title or legend text that was cut short ("...").
    function trimmedType(target) {
        var id = target.id || '';
        if (!/\.\.\.$/.test(target.textContent || '')) {
            return '';
        }
        if (/_TreeMap_Title$/.test(id)) {
            return 'Title';
        }
        if (id.indexOf('_LegendTitle') > -1) {
            return 'LegendTitle';
        }
        return id.indexOf('_Legend_Text_Index_') > -1 ? 'LegendText' : '';
    }

    function setAttributes(element, fill, opacity, stroke, strokeWidth) {
        if (!element) {
            return;
        }
        if (fill) {
            element.setAttribute('fill', fill);
        }
        element.setAttribute('opacity', opacity);
        element.setAttribute('stroke', stroke);
        element.setAttribute('stroke-width', strokeWidth);
    }

    window.sfBlazor = window.sfBlazor || {};
    window.sfBlazor.Treemap = {
        initialize: function (element, dotnetRef, height, width) {
            var state = { element: element, dotnetRef: dotnetRef, enableDrillDown: false, levelCount: 0, timer: null, height: height, width: width };
            var position = function (e) {
                var bounds = element.getBoundingClientRect();
                return { x: e.clientX - bounds.left, y: e.clientY - bounds.top };
            };
            state.handlers = {
                mousedown: function (e) {
                    dotnetRef.invokeMethodAsync('TriggerMouseDown', e.target.id || '', targetText(e.target), e.button === 2, e.pageX, e.pageY);
                },
                mouseup: function (e) {
                    if (state.enableDrillDown && isItem(e.target.id)) {
                        // A right-click goes up: it clicks the drilled group, the first item, whose
                        // header is marked "[-]".
                        var drilled = e.button === 2 ? element.querySelector('text[id*="_Item_Index_0_Text"]') : null;
                        if (e.button !== 2) {
                            dotnetRef.invokeMethodAsync('TriggerMouseUp', e.target.id, targetText(e.target), false);
                        } else if (drilled && drilled.textContent.indexOf('[-]') === 0) {
                            dotnetRef.invokeMethodAsync('TriggerMouseUp', drilled.id, '', true);
                        }
                    }
                },
                contextmenu: function (e) {
                    if (state.enableDrillDown) {
                        e.preventDefault();
                    }
                    dotnetRef.invokeMethodAsync('TriggerRightClick', e.pageX, e.pageY);
                },
                mousemove: function (e) {
                    var point = position(e);
                    dotnetRef.invokeMethodAsync('TriggerMouseMove', e.target.id || '', point.x, point.y, false, trimmedType(e.target));
                },
                keyup: function (e) {
                    // Focus has already moved onto the target when the key comes up.
                    if (e.key === 'Tab' && isItem(e.target.id)) {
                        var bounds = e.target.getBoundingClientRect(), host = element.getBoundingClientRect();
                        dotnetRef.invokeMethodAsync('TriggerMouseMove', e.target.id, bounds.left - host.left + bounds.width / 2, bounds.top - host.top + bounds.height / 2, true, '');
                    }
                },
                mouseleave: function () {
                    dotnetRef.invokeMethodAsync('TriggerMouseLeave');
                }
            };
            Object.keys(state.handlers).forEach(function (name) {
                element.addEventListener(name, state.handlers[name]);
            });
            state.resize = function () {
                clearTimeout(state.timer);
                state.timer = setTimeout(function () {
                    var size = measure(element, state.height, state.width);
                    dotnetRef.invokeMethodAsync('TriggerResize', size.width, size.height, size.isIE);
                }, 300);
            };
            window.addEventListener('resize', state.resize);
            instances[element.id] = state;
            return measure(element, height, width);
        },

        getElementSize: function (id, height, width) {
            var state = instances[id];
            if (state) {
                state.height = height;
                state.width = width;
            }
            var element = document.getElementById(id);
            return element ? measure(element, height, width) : null;
        },

        updateProperty: function (id, properties) {
            var state = instances[id];
            if (state) {
                state.enableDrillDown = properties.enableDrillDown;
                state.levelCount = properties.levelCount;
            }
        },

        setElementAttribute: function (dotnetRef, legendIds, itemIds, fill, opacity, borderColor, borderWidth, mode, id) {
            var isSelection = mode === 'Selection' || mode === 'LegendSelection';
            (legendIds || []).concat(itemIds || []).forEach(function (elementId) {
                if (isSelection) {
                    selected[elementId] = true;
                } else if (selected[elementId]) {
                    return;
                }
                setAttributes(shapeOf(elementId), fill, opacity, borderColor, borderWidth);
            });
            if (isSelection) {
                var label = itemIds && itemIds.length ? document.getElementById(itemIds[0] + '_Text') : null;
                dotnetRef.invokeMethodAsync('TriggerItemSelect', label ? label.textContent : '');
            } else {
                dotnetRef.invokeMethodAsync('TriggerItemHighlight');
            }
        },

        removeElementAttribute: function (legendIds, legendFills, legendOpacities, legendBorderColors, legendBorderWidths, itemIds, itemFills, itemOpacities, itemBorderColors, itemBorderWidths, mode) {
            var restore = function (elementId, fill, opacity, borderColor, borderWidth) {
                if (mode === 'Selection') {
                    delete selected[elementId];
                } else if (selected[elementId]) {
                    return;
                }
                setAttributes(shapeOf(elementId), fill, opacity, borderColor, borderWidth);
            };
            (legendIds || []).forEach(function (elementId, i) {
                restore(elementId, legendFills[i], legendOpacities[i], legendBorderColors[i], legendBorderWidths[i]);
            });
            (itemIds || []).forEach(function (elementId, i) {
                restore(elementId, itemFills[i], itemOpacities[i], itemBorderColors[i], itemBorderWidths[i]);
            });
        },

        setTemplateTooltipLocation: function (id, x, y) {
            var tooltip = document.getElementById(id + '_Tooltip');
            if (tooltip) {
                tooltip.style.left = x + 'px';
                tooltip.style.top = y + 'px';
                tooltip.style.visibility = 'visible';
            }
        },

        templateElementSize: function (elementId, position) {
            var element = document.getElementById(elementId);
            if (!element) {
                return;
            }
            // The location the component rendered is kept, so measuring again does not shift twice.
            if (element.dataset.placed !== element.style.left + ',' + element.style.top) {
                element.dataset.left = parseFloat(element.style.left) || 0;
                element.dataset.top = parseFloat(element.style.top) || 0;
            }
            // Measured from the container's left edge, so one anchored near the right edge is not
            // narrowed (and wrapped) by the space left of it; the size is kept unrounded, so the
            // element placed by it still fits.
            element.style.left = '0px';
            var size = element.getBoundingClientRect(), width = size.width, height = size.height;
            var left = element.dataset.left - (position.indexOf('Left') > -1 ? 0 : position.indexOf('Right') > -1 ? width : width / 2);
            var top = element.dataset.top - (position.indexOf('Top') > -1 ? 0 : position.indexOf('Bottom') > -1 ? height : height / 2);
            element.style.left = left + 'px';
            element.style.top = top + 'px';
            element.dataset.placed = element.style.left + ',' + element.style.top;
        },

        destroy: function (id) {
            var state = instances[id];
            if (state) {
                Object.keys(state.handlers).forEach(function (name) {
                    state.element.removeEventListener(name, state.handlers[name]);
                });
                window.removeEventListener('resize', state.resize);
                clearTimeout(state.timer);
                delete instances[id];
            }
        }
    };
})();
